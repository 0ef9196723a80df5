using System.Collections.Generic;
using Mafi;

namespace COIExtended.Core.Space
{
    /// <summary>
    /// Satellites system balance constants - production energy orbital network.
    /// </summary>
    public static class SatellitesConstants
    {
        // ===================================================================
        // POWER & EFFICIENCY
        // ===================================================================
        
        /// <summary>
        /// Base power per satellite (50 kW).
        /// </summary>
        public static readonly Electricity BASE_POWER_PER_SATELLITE = 50.Kw();
        
        /// <summary>
        /// Base efficiency per satellite.
        /// </summary>
        public static readonly float BASE_EFFICIENCY_PER_SATELLITE = 0.6f;
        
        /// <summary>
        /// Power multiplier per satellite type.
        /// </summary>
        public static readonly Dictionary<SatelliteType, float> POWER_MULTIPLIER = new Dictionary<SatelliteType, float>
        {
            { SatelliteType.SolarPower, 1.0f },
            { SatelliteType.HighNi, 1.0f },
            { SatelliteType.LaserComm, 0.3f },
            { SatelliteType.Supercomputer, 0.5f },
            { SatelliteType.Relay, 0.2f }
        };
        
        /// <summary>
        /// Cloud cover loss (0-25%).
        /// </summary>
        public static readonly float CLOUD_COVER_LOSS = 0.25f;
        
        // ===================================================================
        // COMPUTING
        // ===================================================================
        
        /// <summary>
        /// Computing base per supercomputer.
        /// </summary>
        public static readonly Computing COMPUTING_PER_SUPERCOMPUTER = 1.TFlops() / 10;
        
        /// <summary>
        /// Computing efficiency per supercomputer.
        /// </summary>
        public static readonly float COMPUTING_EFFICIENCY = 0.85f;
        
        /// <summary>
        /// Computing multiplier for orbital scale bonus.
        /// </summary>
        public static readonly float COMPUTING_SCALE_BONUS_PER_1000 = 0.05f;
        
        // ===================================================================
        // RELAY & BEAM TRANSMISSION
        // ===================================================================
        
        /// <summary>
        /// Network health boost per relay (+1.5%).
        /// </summary>
        public static readonly float RELAY_HEALTH_BOOST = 0.015f;
        
        /// <summary>
        /// Optimal relay ratio.
        /// </summary>
        public static readonly int OPTIMAL_RELAY_RATIO = 50;
        
        /// <summary>
        /// Relay health bonus (+0.2% per month).
        /// </summary>
        public static readonly float RELAY_HEALTH_REGEN_PER_MONTH = 0.002f;
        
        /// <summary>
        /// Max relay health bonus (+10%).
        /// </summary>
        public static readonly float MAX_HEALTH_REGEN_PER_MONTH = 0.1f;
        
        /// <summary>
        /// Relay reduces degradation (-50%).
        /// </summary>
        public static readonly float OPTIMAL_RELAY_DEGRADATION_REDUCTION = 0.5f;
        
        /// <summary>
        /// Min degradation rate (-0.01%/month).
        /// </summary>
        public static readonly float MIN_DEGRADATION_RATE = 0.0001f;
        
        // ===================================================================
        // DISCOVERY
        // ===================================================================
        
        /// <summary>
        /// Discovery progress per laser comm per month.
        /// </summary>
        public static readonly float DISCOVERY_PROGRESS_PER_COMM_SAT_PER_MONTH = 0.0014f;
        
        /// <summary>
        /// Discovery threshold for tech unlocking.
        /// </summary>
        public static readonly float DISCOVERY_THRESHOLD = 100f;
        
        /// <summary>
        /// Cooldown between discoveries (10 years).
        /// </summary>
        public static readonly int DISCOVERY_COOLDOWN_DAYS = 3650;
        
        /// <summary>
        /// Max pending discoveries.
        /// </summary>
        public static readonly int MAX_PENDING_DISCOVERIES = 10;
        
        // ===================================================================
        // HEALTH & RELIABILITY
        // ===================================================================
        
        /// <summary>
        /// Annual degradation (-2% per year).
        /// </summary>
        public static readonly float ANNUAL_DEGRADATION_RATE = 0.02f;
        
        /// <summary>
        /// Minimum network health (70%).
        /// </summary>
        public static readonly float MIN_NETWORK_HEALTH = 0.7f;
        
        /// <summary>
        /// Hourly failure rate per satellite.
        /// </summary>
        public static readonly float HOURLY_FAILURE_RATE = 0.0000001f;
        
        /// <summary>
        /// Network health loss per failure (5%).
        /// </summary>
        public static readonly float HEALTH_LOSS_PER_SATELLITE = 0.05f;
        
        /// <summary>
        /// Maintenance check interval (30 days).
        /// </summary>
        public static readonly int MAINTENANCE_CHECK_INTERVAL_DAYS = 30;
        
        // ===================================================================
        // SPECIALTIES
        // ===================================================================
        
        /// <summary>
        /// High-Ni Shield health boost (+1%).
        /// </summary>
        public static readonly float HIGHNI_HEALTH_BOOST = 0.01f;
        
        /// <summary>
        /// Laser Comm health support (+2%).
        /// </summary>
        public static readonly float LASERCOMM_HEALTH_BOOST = 0.02f;
        
        /// <summary>
        /// Energy loss at beam receiver (5%).
        /// </summary>
        public static readonly float BEAM_TRANSMISSION_LOSS = 0.05f;
        
        /// <summary>
        /// De-orbit years (safe removal).
        /// </summary>
        public static readonly float DE_ORBIT_YEARS = 7f;
        
        /// <summary>
        /// Redundancy bonus (+5% reliability).
        /// </summary>
        public static readonly float REDUNDANCY_BONUS = 0.05f;
    }
}
