/*
 * Nine shape kinds, numbered from zero in the order they are declared.
 */
namespace COIExtended.Core.RandomWorldGen;

public enum ShapeType
{
    Star,
    Octagon,
    Triangle,
    Pentagon,
    Rectangle,
    Circle,
    Hexagon,
    Rhombus,
    Cross,
}
