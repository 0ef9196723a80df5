// Stand-in for the game's processor of machine commands (not the game's code).
using Mafi.Core.Entities;
using Mafi.Core.Factory.Recipes;
using Mafi.Core.Input;
using Mafi.Core.Prototypes;

namespace Mafi.Core.Factory.Machines
{
    [GlobalDependency(RegistrationMode.AsEverything)]
    public class MachineCommandsProcessor : ICommandProcessor<MachineToggleRecipeActiveCmd>, ICommandProcessor<MachineBoostToggleCmd>,
        ICommandProcessor<ClearUnusedMachineBuffersCmd>, ICommandProcessor<ReorderRecipeCmd>
    {
        public static readonly Upoints COST_TO_DISCARD_PRODUCTS = 1.Upoints();

        private readonly EntitiesManager m_entitiesManager;
        private readonly ProtosDb m_protosDb;

        public MachineCommandsProcessor(EntitiesManager entitiesManager, ProtosDb protosDb)
        {
            m_entitiesManager = entitiesManager;
            m_protosDb = protosDb;
        }

        public void Invoke(MachineToggleRecipeActiveCmd cmd)
        {
            if (!m_entitiesManager.TryGetEntity(cmd.MachineId, out Machine machine) || !m_protosDb.TryGetProto(cmd.RecipeId, out RecipeProto recipe))
                cmd.SetResultError($"No machine {cmd.MachineId} or recipe {cmd.RecipeId}.");
            else if (machine.ToggleRecipe(recipe))
                cmd.SetResultSuccess();
            else
                cmd.SetResultError($"{machine.Prototype.Id} has no recipe {cmd.RecipeId}.");
        }

        public void Invoke(MachineBoostToggleCmd cmd)
        {
            if (!m_entitiesManager.TryGetEntity(cmd.MachineId, out Machine machine))
            {
                cmd.SetResultError($"No machine {cmd.MachineId}.");
                return;
            }
            machine.SetBoosted(!machine.IsBoostRequested);
            cmd.SetResultSuccess();
        }

        public void Invoke(ClearUnusedMachineBuffersCmd cmd)
        {
            if (!m_entitiesManager.TryGetEntity(cmd.MachineId, out Machine machine))
            {
                cmd.SetResultError($"No machine {cmd.MachineId}.");
                return;
            }
            machine.ClearUnusedBuffers();
            cmd.SetResultSuccess();
        }

        public void Invoke(ReorderRecipeCmd cmd)
        {
            if (!m_entitiesManager.TryGetEntity(cmd.MachineId, out Machine machine)
                || cmd.OldIndex < 0 || cmd.NewIndex < 0 || cmd.OldIndex >= machine.RecipesAssigned.Count || cmd.NewIndex >= machine.RecipesAssigned.Count)
            {
                cmd.SetResultError($"No machine {cmd.MachineId} or no recipe at {cmd.OldIndex} or {cmd.NewIndex}.");
                return;
            }
            machine.ReorderRecipe(cmd.OldIndex, cmd.NewIndex);
            cmd.SetResultSuccess();
        }
    }
}
