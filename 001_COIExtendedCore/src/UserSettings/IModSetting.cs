/*
 * A mod setting with a name and description that writes itself to a BlobWriter.
 */
using Mafi.Serialization;
using System;

namespace COIExtended.Core.UserSettings;

public interface IModSetting
{
    String Name { get; }
    String Description { get; }

    void Serialize(BlobWriter writer);
}
