// Stand-in for the game's diseases (not the game's code): a disease that settlements catch once
// the player's ships have gone far enough; holds what it was given.
using Mafi.Core.Prototypes;
using Mafi.Localization;

namespace Mafi.Core.Population
{
    public class DiseaseProto : Proto
    {
        public readonly LocStr Description;
        public readonly Percent HealthPenalty;
        public readonly Percent MortalityRate;
        public readonly int DurationMonths;

        /// <summary>How far from home the player must have travelled before the disease can break out.</summary>
        public int MinDistanceTraveled { get; private set; }

        public DiseaseProto(ID id, Str strings, LocStr description, Percent healthPenalty, Percent mortalityRate, int durationMonths, int minDistanceTraveled)
            : base(id, strings)
        {
            Description = description;
            HealthPenalty = healthPenalty;
            MortalityRate = mortalityRate;
            DurationMonths = durationMonths;
            MinDistanceTraveled = minDistanceTraveled;
        }

        public void SetNewDistance(int distance) => MinDistanceTraveled = distance;
    }
}
