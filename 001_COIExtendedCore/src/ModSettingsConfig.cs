/*
 * Stores the mod's settings database in the game's save through the BlobWriter/BlobReader scheme.
 * Serialize and Deserialize register the class with the writer or reader and enqueue this
 * instance's data step. That step writes or reads a version integer followed by the ModSettingsDb
 * contents, so both sides must keep that order.
 */
using System;
using Mafi.Core.Game;
using Mafi.Core.Mods;
using Mafi.Core.Research;
using Mafi.Serialization;
using Mafi;
using Mafi.Core.Prototypes;
using Mafi.Core.Products;
using Mafi.Collections;
using COIExtended.Core.UserSettings;

namespace COIExtended.Core
{
    [GlobalDependency(RegistrationMode.AsEverything, false, false)]
    public sealed class ModSettingsConfig : IModConfig, IConfig
    {
        /// <summary>
        /// Written ahead of the settings on every save; the value read back lands in
        /// LoadedSaveVersion.
        /// </summary>
        public static int CURRENT_SAVE_VERSION = 120;

        public int LoadedSaveVersion { get; private set; }

        private static readonly Action<object, BlobWriter> s_serializeDataDelayedAction =
            (obj, writer) => ((ModSettingsConfig)obj).SerializeData(writer);

        private static readonly Action<object, BlobReader> s_deserializeDataDelayedAction =
            (obj, reader) => ((ModSettingsConfig)obj).DeserializeData(reader);

        private ModSettingsDb m_settingsDb;

        public ModSettingsDb ModSettings => m_settingsDb;

        public static void Serialize(ModSettingsConfig value, BlobWriter writer)
        {
            if (writer.TryStartClassSerialization(value))
            {
                writer.EnqueueDataSerialization(value, s_serializeDataDelayedAction);
                Log.Info("[ModSettingsConfig] Enqueueing serialization of configuration file.");
            }
        }

        /// <summary>
        /// A new config starts from the shared ModSettingsDb.Instance; loading a save replaces it
        /// with the deserialized database.
        /// </summary>
        public ModSettingsConfig()
        {
            this.m_settingsDb = ModSettingsDb.Instance;
        }

        private void SerializeData(BlobWriter writer)
        {
            Log.Info("[ModSettingsConfig] Starting serialization of configuration file.");

            writer.WriteInt(CURRENT_SAVE_VERSION);

            ModSettingsDb.Serialize(m_settingsDb, writer);
        }


        public static ModSettingsConfig Deserialize(BlobReader reader)
        {
            ModSettingsConfig config;
            // The data step is queued only when the reader starts a new deserialization for this
            // object; the config is returned either way.
            if (reader.TryStartClassDeserialization<ModSettingsConfig>(out config, null, null, false))
            {
                reader.EnqueueDataDeserialization(config, s_deserializeDataDelayedAction, null);
                Log.Info("[ModSettingsConfig] Enqueueing de-serialization of configuration file.");
            }
            return config;
        }

        private void DeserializeData(BlobReader reader)
        {
            LoadedSaveVersion = reader.ReadInt();

            // The version is read before the database so the reader stays aligned with what
            // SerializeData wrote.
            this.UniversalSetPrivateProperty("m_settingsDb", ModSettingsDb.Deserialize(reader));

            Log.Info("[ModSettingsConfig] Starting de-serialization of configuration file.");
        }
    }

}
