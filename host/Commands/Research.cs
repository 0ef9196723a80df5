// The host's research command: a research node finished as the game finishes one, so what it unlocks is unlocked.
using System;
using System.Linq;
using Mafi.Core.Prototypes;
using Mafi.Core.Research;
using Mafi.Core.UnlockingTree;

namespace GameHost
{
    public sealed partial class Game
    {
        /// <summary>
        /// The node's id is the whole rest of the line, so an id is matched only as one exact,
        /// case-sensitive string against each node's proto id.
        /// </summary>
        [HostCommand("research", "research <nodeId>", "a research node finished: it counts as researched and what it unlocks is unlocked")]
        private void research(string[] args, string id)
        {
            var researchManager = Resolver.Resolve<ResearchManager>();
            ResearchNode node = researchManager.AllNodes.FirstOrDefault(n => n.Proto.Id.Value == id);
            if (node == null)
            {
                Console.WriteLine($"No research node '{id}'.");
                return;
            }
            // Two steps are needed: marking the node researched does not by itself unlock its
            // proto, so the node's own proto is unlocked next.
            researchManager.MarkResearched(node);
            UnlockedProtosDb.Unlock(node.Proto);
            // Only ProtoUnlock units count. A recipe unlock that must ensure its machine also adds
            // that machine, and the list is built once so the printout names exactly what was
            // unlocked.
            var unlocked = node.Units.OfType<ProtoUnlock>().SelectMany(u => u.UnlockedProtos
                .Concat(u is RecipeUnlock r && r.EnsureMachineIsUnlocked ? new IProto[] { r.MachineProto } : Array.Empty<IProto>())).ToList();
            foreach (IProto proto in unlocked)
                UnlockedProtosDb.Unlock(proto);
            Console.WriteLine($"Researched {id}: unlocked {string.Join(", ", unlocked.Select(p => p.Id))}.");
        }
    }
}
