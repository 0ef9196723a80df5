/*
 * Marks the products sink and source buildings as unlocked: building this global dependency
 * unlocks both prototypes when they are present, and a console command unlocks them on demand.
 */
using Mafi;
using Mafi.Base;
using Mafi.Core;
using Mafi.Core.Console;
using Mafi.Core.Entities;
using Mafi.Core.Prototypes;
using Mafi.Core.Syncers;

#nullable enable

namespace COIExtended.ItemSink
{
    [GlobalDependency(RegistrationMode.AsEverything, false, false)]
    internal class ItemSinkConsoleCommands
    {
        private readonly UnlockedProtosDb m_unlockedProtosDb;
        private readonly ProtosDb m_protosDb;

        internal ItemSinkConsoleCommands(UnlockedProtosDb unlockedProtosDb, ProtosDb protosDb)
        {
            this.m_unlockedProtosDb = unlockedProtosDb;
            this.m_protosDb = protosDb;

            // ValueOrNull lets construction go on when a prototype is absent from the database,
            // and each prototype is unlocked only if found, independently of the other.
            var proto = m_protosDb.Get(Ids.Buildings.UniversalProductsSink).ValueOrNull;

            if (proto != null){
                m_unlockedProtosDb.Unlock(proto);
            }
            
            var protoSource = m_protosDb.Get(Ids.Buildings.UniversalProductsSource).ValueOrNull;

            if (protoSource != null){
                m_unlockedProtosDb.Unlock(protoSource);
            }
        }

        /// <summary>
        /// Unlocks the products sink and the products source.
        /// </summary>
        [ConsoleCommand]
        public void UnlockItemSink()
        {
            // Unlike the constructor, this uses Value with no null check, so both prototypes are
            // expected to be registered.
            var proto = m_protosDb.Get(Ids.Buildings.UniversalProductsSink).Value;
            this.m_unlockedProtosDb.Unlock(proto);

            var protoSource = m_protosDb.Get(Ids.Buildings.UniversalProductsSource).Value;
            this.m_unlockedProtosDb.Unlock(protoSource);
        }
    }
}
