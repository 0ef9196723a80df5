/*
 * Adds a console command that unlocks four display counter prototypes through the unlocked protos
 * database, one for each I/O port shape: flat conveyor, loose material conveyor, pipe and molten
 * metal channel.
 */
using Mafi;
using Mafi.Collections;
using Mafi.Core;
using Mafi.Core.Console;
using Mafi.Core.Prototypes;
using Mafi.Core.Simulation;
using Mafi.Core.Vehicles;
using Mafi.Localization;

namespace COIExtended.Logistics.Extensions
{
	[GlobalDependency(RegistrationMode.AsEverything, false, false)]
	public class ConsoleCommands
	{
		private readonly ISimLoopEvents m_simLoopEvents;
		private readonly UnlockedProtosDb m_unlockedProtosDb;
		private readonly ProtosDb m_protosDb;

		public ConsoleCommands(ISimLoopEvents simLoopEvents, UnlockedProtosDb unlockedProtosDb, ProtosDb protosDb)
		{
			this.m_simLoopEvents = simLoopEvents;
			this.m_unlockedProtosDb = unlockedProtosDb;
			this.m_protosDb = protosDb;
		}

		/// <summary>
		/// Looks the ID up in the full ProtosDb and passes the proto found there to
		/// UnlockedProtosDb.Unlock, so the ID must name a registered proto.
		/// </summary>
		private void unlockRecipe(Proto.ID recipeId)
		{
			Proto proto = m_protosDb.Get(recipeId).Value;
			m_unlockedProtosDb.Unlock(proto);
		}

		/// <summary>
		/// Takes no arguments. Running it again calls Unlock again for the same four protos.
		/// </summary>
		[ConsoleCommand]
		private void UnlockDisplayCounters()
		{
			unlockRecipe(new Proto.ID("Counter_IoPortShape_FlatConveyor"));
			unlockRecipe(new Proto.ID("Counter_IoPortShape_LooseMaterialConveyor"));
			unlockRecipe(new Proto.ID("Counter_IoPortShape_Pipe"));
			unlockRecipe(new Proto.ID("Counter_IoPortShape_MoltenMetalChannel"));
		}
	}
}
