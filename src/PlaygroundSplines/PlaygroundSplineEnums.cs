/*
 * Declares the Bezier control-point mode and spline mode enums, each numbered from 0.
 */
namespace PlaygroundSplines
{
    public enum BezierControlPointMode
    {
        Aligned,
        Mirrored,
        Free
    }

    public enum SplineMode
    {
        Vector3,
        Transform
    }
}
