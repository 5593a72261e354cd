// Stand-in for Particle Playground: the two classes its delegates (src/ParticlePlayground/PlaygroundEnums.cs) name.
namespace ParticlePlayground
{
    public class PlaygroundFollower { }
    public class PlaygroundEventParticle { }
}
