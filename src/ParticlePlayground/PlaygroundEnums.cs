/*
 * Declares two callback delegate types and the enums that select modes for sources, sorting,
 * manipulators, events, threading, trails and values. No member has an explicit value, so each
 * enum numbers its members from 0 in the order declared. Unity stores enum fields as these
 * integers, so inserting or reordering members changes what saved values mean.
 */
namespace ParticlePlayground
{
    /// <summary>
    /// Both delegates return nothing; handlers receive the single follower or particle passed when
    /// the delegate is raised.
    /// </summary>
    public delegate void OnPlaygroundFollower(PlaygroundFollower follower);
    public delegate void OnPlaygroundParticle(PlaygroundEventParticle particle);

    public enum BRUSHDETAILC
    {
        Perfect,
        High,
        Medium,
        Low
    }

    public enum COLLISIONTYPEC
    {
        Physics3D,
        Physics2D
    }

    public enum COLORMETHOD
    {
        Lifetime,
        ParticleArray
    }

    public enum COLORSOURCEC
    {
        Source,
        LifetimeColor,
        LifetimeColors
    }

    public enum EVENTBROADCASTC
    {
        Target,
        EventListeners,
        Both
    }

    public enum EVENTINHERITANCEC
    {
        User,
        Particle,
        Source
    }

    public enum EVENTTYPEC
    {
        Birth,
        Death,
        Collision,
        Time
    }

    public enum FrameType
    {
        Start,
        Middle,
        End
    }

    /// <summary>
    /// Inherit takes 0, so Linear is 1 here but 0 in TRANSITIONTYPEC; casting between the two by
    /// value picks a different member.
    /// </summary>
    public enum INDIVIDUALTRANSITIONTYPEC
    {
        Inherit,
        Linear,
        EaseIn,
        EaseOut
    }

    public enum LERPTYPEC
    {
        PositionColor,
        Position,
        Color
    }

    /// <summary>
    /// None is 0 here, as in MANIPULATORTYPEC and MANIPULATORPROPERTYTYPEC, so a default field of
    /// any of these is None.
    /// </summary>
    public enum MANIPULATORPROPERTYTRANSITIONC
    {
        None,
        Lerp,
        Linear
    }

    /// <summary>
    /// This enum has 18 members, from None = 0 to Math = 17; appending a new type after Math keeps
    /// the existing numbers.
    /// </summary>
    public enum MANIPULATORPROPERTYTYPEC
    {
        None,
        Color,
        Velocity,
        AdditiveVelocity,
        Size,
        Target,
        Death,
        Attractor,
        Gravitational,
        Repellent,
        LifetimeColor,
        Vortex,
        MeshTarget,
        SkinnedMeshTarget,
        Turbulence,
        StateTarget,
        SplineTarget,
        Math
    }

    public enum MANIPULATORSHAPEC
    {
        Sphere,
        Box,
        Infinite
    }

    public enum MANIPULATORTYPEC
    {
        None,
        Attractor,
        AttractorGravitational,
        Repellent,
        Property,
        Combined,
        Vortex
    }

    public enum MASKSORTINGC
    {
        Linear,
        Reversed,
        Scrambled
    }

    public enum MATHMANIPULATORCLAMP
    {
        None,
        ClampInValue,
        ClampOutValue
    }

    public enum MATHMANIPULATORPROPERTY
    {
        Size,
        Rotation,
        Velocity,
        Position
    }

    public enum MATHMANIPULATORTYPE
    {
        Sin,
        Cos,
        Lerp,
        Add,
        Subtract
    }

    public enum MINMAXVECTOR3METHOD
    {
        Rectangular,
        RectangularLinear,
        Spherical,
        SphericalLinear
    }

    public enum NEARESTNEIGHBORORIGINMETHOD
    {
        SourcePoint,
        Vector3,
        Transform
    }

    public enum ONDONE
    {
        Inactivate,
        Destroy
    }

    public enum OVERFLOWMODEC
    {
        SourceTransform,
        World,
        SourcePoint
    }

    public enum PIXELMODEC
    {
        Bilinear,
        Pixel32
    }

    /// <summary>
    /// Linear is 3 here, 1 in TARGETSORTINGC and 0 in MASKSORTINGC, so casting between these
    /// sorting enums by value selects a different member.
    /// </summary>
    public enum SORTINGC
    {
        Scrambled,
        ScrambledLinear,
        Burst,
        Linear,
        Reversed,
        NearestNeighbor,
        NearestNeighborReversed,
        Custom
    }

    public enum SOURCEBIRTHMETHOD
    {
        BirthPositions,
        ParticlePositions
    }

    public enum SOURCEC
    {
        State,
        Transform,
        WorldObject,
        SkinnedWorldObject,
        Script,
        Paint,
        Projection,
        Spline
    }

    public enum SPLINETARGETMETHOD
    {
        SplineTime,
        ParticleTime
    }

    public enum ScaleMethod
    {
        Local,
        Lossy
    }

    public enum TARGETSORTINGC
    {
        Scrambled,
        Linear,
        Reversed
    }

    public enum TRANSITIONTYPEC
    {
        Linear,
        EaseIn,
        EaseOut
    }

    /// <summary>
    /// None is 0, so a default TURBULENCETYPE field is None.
    /// </summary>
    public enum TURBULENCETYPE
    {
        None,
        Simplex,
        Perlin
    }

    /// <summary>
    /// Automatic is 3 and has no counterpart in ThreadMethodLocal.
    /// </summary>
    public enum ThreadMethod
    {
        NoThreads,
        OnePerSystem,
        OneForAll,
        Automatic
    }

    public enum ThreadMethodComponent
    {
        InsideParticleCalculation,
        OnePerSystem,
        OneForAll
    }

    /// <summary>
    /// Inherit at 0 shifts the rest: OnePerSystem is 2 here but 1 in ThreadMethod and
    /// ThreadMethodComponent.
    /// </summary>
    public enum ThreadMethodLocal
    {
        Inherit,
        NoThreads,
        OnePerSystem,
        OneForAll
    }

    public enum ThreadPoolMethod
    {
        ThreadPool,
        PlaygroundPool
    }

    public enum TrackingMethod
    {
        ManipulatorId,
        ParticleId
    }

    public enum TrailColorMode
    {
        Lifetime,
        PointArray
    }

    public enum TrailRenderMode
    {
        Billboard,
        Horizontal,
        Vertical,
        CustomRenderScale
    }

    public enum TrailUvMode
    {
        Lifetime,
        PointArray
    }

    /// <summary>
    /// Constant is 0, so a new or zeroed VALUEMETHOD field starts as Constant.
    /// </summary>
    public enum VALUEMETHOD
    {
        Constant,
        RandomBetweenTwoValues
    }

    public enum VELOCITYBENDINGTYPEC
    {
        SourcePosition,
        ParticleDeltaPosition
    }
}
