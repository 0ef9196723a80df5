using System.Collections.Generic;
using System.Linq;
using Mafi;
using Mafi.Collections.ImmutableCollections;
using Mafi.Core;
using Mafi.Core.Entities;
using Mafi.Core.Entities.Animations;
using Mafi.Core.Ports.Io;
using Mafi.Core.Products;
using Mafi.Core.Simulation;
using Mafi.Core.Vehicles;

namespace COIExtended.Core.Prototypes.Buildings.FishFarm {
	/// <summary>
	/// The farm's start and its catch: the buffers it is built with, the monthly catch of a fish and
	/// the bait's bonus on it.
	/// </summary>
	public partial class FishFarm {
		/// <summary>
		/// Starts with the prototype's two fish and its first bait option, bait off. The daily catch
		/// runs on the calendar's new day.
		/// </summary>
		public FishFarm(EntityId id, FishFarmProto proto, TileTransform transform, EntityContext context, ICalendar calendar,
			IProductsManager productsManager, IVehicleBuffersRegistry vehicleBuffersRegistry)
			: base(id, proto, transform, context) {
			m_calendar = calendar;
			m_productsManager = productsManager;
			m_vehicleBuffersRegistry = vehicleBuffersRegistry;
			Prototype = proto;
			Ports = proto.Ports.Map((template, i) => IoPort.CreateFor(context.PortIdFactory.GetNextId(), this, proto.Layout, transform, template, i));
			m_autoLogisticsHelper = new AutoBufferLogisticsHelper(this, vehicleBuffersRegistry);
			m_baitInputBuffer = new ProductBuffer(proto.BaitBufferCapacity, proto.BaitOptions.First().Product);
			m_fishTypeABuffer = newFishBuffer(proto.FishTypeA);
			m_fishTypeBBuffer = newFishBuffer(proto.FishTypeB);
			m_autoLogisticsHelper.TryAddOutputBuffer(m_fishTypeABuffer);
			m_autoLogisticsHelper.TryAddOutputBuffer(m_fishTypeBBuffer);
			OutputBuffers = ImmutableArray.Create<IProductBuffer>(m_fishTypeABuffer, m_fishTypeBBuffer);
			UpdateBaitLogisticsState();
			AnimationStatesProvider = new AnimationStatesProvider();
			m_calendar.NewDay.Add(this, ProcessDailyAccumulation);
		}

		/// <summary>The bait products this farm accepts, each with its catch bonus.</summary>
		public IEnumerable<FishFarmProto.BaitOption> BaitOptions => Prototype.BaitOptions;

		/// <summary>The product held as bait, which is the one the farm uses.</summary>
		public ProductProto BaitProduct => m_baitInputBuffer.Product;

		/// <summary>
		/// A fish's monthly catch without bait. When both slots hold this same fish, each slot
		/// catches only SAME_FISH_PENALTY_RATE percent of it.
		/// </summary>
		public PartialQuantity CalculateScaledCatchRate(ProductProto fish) {
			Option<FishingProductParam> param = fish.GetParam<FishingProductParam>();
			if (param.IsNone) {
				return PartialQuantity.Zero;
			}
			PartialQuantity catchPerMonth = new PartialQuantity(param.Value.BaseCatchPerMonth.ToFix32());
			bool bothSlotsHoldIt = m_fishTypeABuffer?.Product == fish && m_fishTypeBBuffer?.Product == fish;
			return bothSlotsHoldIt ? catchPerMonth.ScaledBy(SAME_FISH_PENALTY_RATE.Percent()) : catchPerMonth;
		}

		/// <summary>
		/// While bait is on and some is held, the catch grows by the bonus of the bait used.
		/// </summary>
		public PartialQuantity ApplyBaitMultiplier(PartialQuantity catchPerMonth) {
			if (!m_isBaitEnabled || !m_baitInputBuffer.Quantity.IsPositive) {
				return catchPerMonth;
			}
			Percent bonus = Prototype.BaitOptions.FirstOrDefault(b => b.Product == m_baitInputBuffer.Product).EfficiencyBonus;
			return catchPerMonth.ScaledBy(Percent.Hundred + bonus);
		}

		/// <summary>Holds MONTHS_OF_FISH_TO_STORE months of catch, at least MINIMUM_BUFFER_SIZE_FOR_FISH.</summary>
		private GlobalOutputBuffer newFishBuffer(ProductProto fish) {
			Quantity capacity = (CalculateScaledCatchRate(fish) * MONTHS_OF_FISH_TO_STORE).ToQuantityRounded().Max(MINIMUM_BUFFER_SIZE_FOR_FISH.Quantity());
			return new GlobalOutputBuffer(capacity, fish, m_productsManager, 15, this);
		}
	}
}
