using System;
using System.Reflection;
using HarmonyLib;

namespace COIExtended.Core.Harmony
{
    /// <summary>
    /// Manages the lifecycle of a Harmony instance and its patches
    /// </summary>
    public class HarmonyManager
    {
        private readonly HarmonyLib.Harmony m_harmonyInstance;
        private readonly Mafi.Collections.Set<string> m_patchedCategories;

        /// <summary>
        /// Initialize a new Harmony manager with the specified ID
        /// </summary>
        /// <param name="harmonyId">Unique identifier for the Harmony instance</param>
        public HarmonyManager(string harmonyId)
        {
            m_harmonyInstance = new HarmonyLib.Harmony(harmonyId);
            m_patchedCategories = new Mafi.Collections.Set<string>();
        }

        /// <summary>
        /// Applies a Harmony patch category to the current mod assembly
        /// </summary>
        /// <param name="categoryName">Name of the patch category to apply</param>
        /// <returns>True if the patch was newly applied, false if it was already applied</returns>
        /// <exception cref="ArgumentException">Thrown when categoryName is null or empty</exception>
        /// <exception cref="Exception">Thrown when patching fails for other reasons</exception>
        public bool TryPatchCategory(string categoryName)
        {
            // An empty name would otherwise hand the whole Harmony call an invalid category, so it
            // is rejected up front.
            if (string.IsNullOrEmpty(categoryName))
                throw new ArgumentException("Category name cannot be null or empty.", nameof(categoryName));

            // Applying a category twice would stack duplicate prefixes and postfixes on the same
            // methods, so repeats are skipped.
            if (IsCategoryPatched(categoryName))
                return false;

            try
            {
                // Apply the patch category using the current assembly
                m_harmonyInstance.PatchCategory(Assembly.GetExecutingAssembly(), categoryName);
                
                // Track that we've applied this category
                m_patchedCategories.Add(categoryName);
                
                return true;
            }
            catch (Exception ex)
            {
                // The original exception is wrapped as the inner exception so its stack trace
                // survives. Callers get a single exception type for any patching failure.
                throw new Exception($"Failed to apply patch for category '{categoryName}': {ex.Message}", ex);
            }
        }

        /// <summary>
        /// Removes a previously applied Harmony patch category
        /// </summary>
        /// <param name="categoryName">Name of the patch category to remove</param>
        public void UnpatchCategory(string categoryName)
        {
            // Unpatching a name that was never applied through this manager does nothing.
            if (m_patchedCategories.Contains(categoryName))
            {
                m_harmonyInstance.UnpatchCategory(categoryName);
                m_patchedCategories.Remove(categoryName);
            }
        }

        /// <summary>
        /// Checks if a specific category has been patched
        /// </summary>
        /// <param name="categoryName">Name of the category to check</param>
        /// <returns>True if the category has been patched, otherwise false</returns>
        public bool IsCategoryPatched(string categoryName)
        {
            return m_patchedCategories.Contains(categoryName);
        }
    }
}
