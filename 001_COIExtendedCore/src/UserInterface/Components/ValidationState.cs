/*
 * Three UI validation states, from Valid at zero to Invalid at two.
 */
namespace COIExtended.Core.UserInterface.Components;

public enum ValidationState
{
    Valid = 0,
    Modified = 1,
    Invalid = 2
}
