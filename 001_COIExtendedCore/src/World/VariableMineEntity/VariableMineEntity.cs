using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Mafi;
using Mafi.Collections;
using Mafi.Collections.ImmutableCollections;
using Mafi.Core;
using Mafi.Core.Entities;
using Mafi.Core.Entities.Static;
using Mafi.Core.Maintenance;
using Mafi.Core.Notifications;
using Mafi.Core.Population;
using Mafi.Core.Products;
using Mafi.Core.Utils;
using Mafi.Core.World;
using Mafi.Core.World.Entities;
using Mafi.Serialization;
using COIExtended.Core.Prototypes.World.VariableMineEntity;

namespace COIExtended.Core.World.VariableMineEntity;

/// <summary>
/// Instances go through the static Serialize and Deserialize methods rather than a generated data
/// layout.
/// </summary>
[GenerateSerializer(false, null, 0, null)]
public class VariableMineEntity : WorldMapMine
{
    /// <summary>
    /// Set from the first selected material in the constructor; saved with the materials in
    /// SerializeData.
    /// </summary>
    private ProductProto m_currentProduct;
    private Lyst<ProductQuantity> m_availableMaterialsForInstance;
    public readonly IRandom m_random;

    public new VariableMineEntityProto Prototype => (VariableMineEntityProto)base.Prototype;

    public ProductProto CurrentProduct
    {
        get => m_currentProduct;
        private set => m_currentProduct = value;
    }

    /// <summary>
    /// The materials this mine can produce, chosen when it was created.
    /// </summary>
    public IEnumerable<ProductQuantity> AvailableMaterialsForInstance => m_availableMaterialsForInstance;

    public VariableMineEntity(
        EntityId entityId,
        WorldMapMineProto proto,
        WorldMapLocation location,
        EntityContext context,
        WorldMapManager worldMapManager,
        IUpointsManager upointsManager,
        IInstaBuildManager instaBuildManager,
        IProductsManager productsManager,
        IEntityMaintenanceProvidersFactory maintenanceProvidersFactory,
        INotificationsManager notificationsManager,
        RandomProvider randomProvider) 
        : base(entityId, proto, location, context, worldMapManager, upointsManager, instaBuildManager, productsManager, maintenanceProvidersFactory, notificationsManager)
    {
        // Create per-instance random number generator
        m_random = randomProvider.GetSimRandomFor(this, location.Id.ToString());
        
        // Select 1-3 random materials from available options
        m_availableMaterialsForInstance = SelectRandomMaterials(Prototype.AvailableProducts);
        
        // Set the first selected material as the active product
        m_currentProduct = m_availableMaterialsForInstance[0].Product;
        
        // Recreate the buffer with the correct product type
        ReplaceBuffer(m_currentProduct);
    }

    /// <summary>
    /// Returns at most the requested count; the first entry becomes the mined product.
    /// </summary>
    private Lyst<ProductQuantity> SelectRandomMaterials(ImmutableArray<ProductQuantity> allMaterials)
    {
        // With an empty list the constructor's index [0] on the returned empty Lyst fails, so the
        // error log is followed by a failure at construction.
        if (allMaterials.Length == 0)
        {
            Log.Error("VariableMineEntity: No materials available!");
            return new Lyst<ProductQuantity>();
        }

        // Decide how many materials to select (1 to 3)
        int maxToSelect = m_random.NextInt(1, 4); // 1, 2, or 3
        
        // Use the TakeRandom extension method to select materials deterministically
        return allMaterials.ToLyst().TakeRandom(m_random, maxToSelect);
    }

    /// <summary>
    /// Switches the mine to another of its materials; a product it does not offer is ignored.
    /// </summary>
    public void SetCurrentProduct(ProductProto product)
    {
        if (product == m_currentProduct || !m_availableMaterialsForInstance.Any(m => m.Product == product))
            return;
        CurrentProduct = product;
        ReplaceBuffer(product);
    }

    private void ReplaceBuffer(ProductProto newProduct)
    {
        // Use reflection to replace the buffer with the correct product type
        var bufferField = typeof(WorldMapMine).GetField("m_buffer", BindingFlags.Instance | BindingFlags.NonPublic);
        
        // If the field lookup or its value is null, the buffer is left unchanged and keeps the
        // product the base constructor gave it.
        if (bufferField != null)
        {
            var oldBuffer = (ProductBuffer)bufferField.GetValue(this);
            if (oldBuffer != null)
            {
                // The replacement keeps the old buffer's capacity but none of its contents, so
                // anything already stored is dropped.
                var newBuffer = new ProductBuffer(oldBuffer.Capacity, newProduct);
                bufferField.SetValue(this, newBuffer);
            }
        }
    }

    public static void Serialize(VariableMineEntity value, BlobWriter writer)
    {
        if (writer.TryStartClassSerialization(value))
        {
            // Field data is written later through the queued delegate, after the class header is
            // registered.
            writer.EnqueueDataSerialization(value, s_serializeDataDelayedAction);
        }
    }

    /// <summary>
    /// The mine's own state follows the base data: the current product, then the materials.
    /// </summary>
    protected override void SerializeData(BlobWriter writer)
    {
        base.SerializeData(writer);
        writer.WriteGeneric(m_currentProduct);
        writer.WriteGeneric(m_availableMaterialsForInstance);
    }

    protected override void DeserializeData(BlobReader reader)
    {
        base.DeserializeData(reader);
        m_currentProduct = reader.ReadGenericAs<ProductProto>();
        m_availableMaterialsForInstance = reader.ReadGenericAs<Lyst<ProductQuantity>>();
    }

    public static VariableMineEntity Deserialize(BlobReader reader)
    {
        VariableMineEntity mineEntity;
        if (reader.TryStartClassDeserialization(out mineEntity))
        {
            // The instance is returned before its data is read; fields fill in when the queued
            // delegate runs.
            reader.EnqueueDataDeserialization(mineEntity, s_deserializeDataDelayedAction);
        }
        return mineEntity;
    }

    /// <summary>
    /// The delegates are built once so every save and load reuses the same instances.
    /// </summary>
    static VariableMineEntity()
    {
        s_serializeDataDelayedAction = delegate(object obj, BlobWriter writer)
        {
            ((VariableMineEntity)obj).SerializeData(writer);
        };
        s_deserializeDataDelayedAction = delegate(object obj, BlobReader reader)
        {
            ((VariableMineEntity)obj).DeserializeData(reader);
        };
    }

    private static readonly Action<object, BlobWriter> s_serializeDataDelayedAction;

    private static readonly Action<object, BlobReader> s_deserializeDataDelayedAction;
}
