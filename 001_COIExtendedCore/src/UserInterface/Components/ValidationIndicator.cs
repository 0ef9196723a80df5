/*
 * Shows at most one of two small icons for a setting's state: a pencil for Modified, a warning for
 * Invalid, and neither for Valid. SetState first hides both icons and then reveals the one that
 * matches the new state. For Invalid, a non-empty message becomes the warning icon's tooltip.
 */
using Mafi;
using Mafi.Unity.UiToolkit;
using Mafi.Unity.UiToolkit.Library;
using Mafi.Localization;
using Mafi.Unity.UiToolkit.Component;

namespace COIExtended.Core.UserInterface.Components
{
    /// <summary>
    /// Visual indicator showing setting state (modified/valid/invalid).
    /// </summary>
    public class ValidationIndicator : Row
    {
        private readonly Icon m_pencilIcon;
        private readonly Icon m_errorIcon;
        private ValidationState m_currentState;
        private string? m_errorMessage;

        public ValidationIndicator()
        {
            this.AlignItemsCenter().Gap(2.px());

            // Modified indicator (pencil)
            m_pencilIcon = new Icon("Assets/Unity/UserInterface/General/Edit.svg")
                .Size(12.px())
                .Tooltip("Value modified (not saved)".AsLoc())
                .Hide();

            // Error indicator
            m_errorIcon = new Icon("Assets/Unity/UserInterface/General/Warning.svg")
                .Size(12.px())
                .Class(Cls.error)
                .Hide();

            Add(m_pencilIcon, m_errorIcon);

            // The indicator starts as Valid, which matches both icons being hidden, so a first
            // SetState(Valid) with no message returns early.
            m_currentState = ValidationState.Valid;
        }

        public void SetState(ValidationState state, string? errorMessage = null)
        {
            // Both the validated fields call this on every value change, so a repeated state with
            // the same message returns without touching the icons.
            if (m_currentState == state && m_errorMessage == errorMessage) return;

            m_currentState = state;
            m_errorMessage = errorMessage;

            // Update visibility based on state
            m_pencilIcon.Hide();
            m_errorIcon.Hide();

            // Valid has no case here, so after the hides above it leaves both icons hidden.
            switch (state)
            {
                case ValidationState.Modified:
                    m_pencilIcon.Show();
                    break;

                case ValidationState.Invalid:
                    m_errorIcon.Show();
                    // A null or empty message leaves the warning icon's tooltip unchanged.
                    if (!string.IsNullOrEmpty(errorMessage))
                    {
                        m_errorIcon.Tooltip(errorMessage.AsLoc());
                    }
                    break;
            }
        }
    }
}
