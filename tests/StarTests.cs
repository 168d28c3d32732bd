/*
 * Tests the plug-in's Grasshopper components by calling Solve with inputs in parameter order and
 * reading output 0, and tests OpenSimplexNoise directly. Environment, property and initiator
 * components produce the objects that Bigbang takes. A Bigbang instance keeps its stars between
 * Solve calls: calling Step twice on the same instance advances the simulation two steps, while a
 * new instance starts empty. Display and force components take plain lists of stars or points and
 * return lists of geometry or vectors.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Grasshopper;
using Grasshopper.Kernel;
using Rhino.Geometry;
using STAR;
using Xunit;
using StarEnvironment = STAR.Environment;

public class StarTests
{
    /// <summary>
    /// A 200-unit cube centred on the origin, so stars emitted at the origin lie inside it.
    /// </summary>
    static readonly Brep Box = new Brep(new Point3d(-100, -100, -100), new Point3d(100, 100, 100));

    static StarEnvironment Env(Vector3d force, Brep boundary = null, Noise noise = null)
    {
        // Density 1.0 passes the force through unscaled, since density multiplies it (2.0 × 1
        // gives 2 in the environment test).
        return (StarEnvironment)new EnvironmentComponent().Solve(1.0, force, boundary, noise)[0];
    }

    static ParticleAtr Properties(int lifeSpan, object init = null)
    {
        return (ParticleAtr)new ParticleAttribute().Solve(lifeSpan, init)[0];
    }

    /// <summary>Solves BigBang once: environment, properties, maximum, speed, emitter, attractors, reset.</summary>
    static List<ParticleAtr> Step(Bigbang bigBang, StarEnvironment env, int lifeSpan = 100, int max = 1, double speed = 0,
        object emitter = null, List<Point3d> attractors = null, bool reset = false, object init = null)
    {
        // The seventh Bigbang input is always null in these tests; output 0 is a list of objects,
        // each holding a ParticleAtr.
        object stars = bigBang.Solve(env, Properties(lifeSpan, init), max, speed, emitter, attractors, null, reset)[0];
        return ((List<object>)stars).Cast<ParticleAtr>().ToList();
    }

    static ParticleAtr Star(params Point3d[] history)
    {
        // A star with only a history is enough for the display components, which read points from
        // History.
        return new ParticleAtr { History = history.ToList() };
    }

    [Fact]
    public void LoadingThePluginRegistersItsCategoryAndComponents()
    {
        List<GH_Component> components = new List<GH_Component>();
        // Loading the built assembly through the component server registers the category name,
        // icon and symbol. It also collects 11 components, each with a 24-pixel icon.
        GH_AssemblyInfo info = Instances.ComponentServer.LoadLibrary(typeof(Bigbang).Assembly.Location, components);

        Assert.Equal("Stella", info.Name);
        Assert.Equal(new Guid("3bf68e89-371f-453b-8717-a6b4e7d9c5ce"), info.Id);
        Assert.Equal(24, info.Icon.Width);
        Assert.Equal(24, Instances.ComponentServer.CategoryIcons["Stella"].Height);
        Assert.Equal('S', Instances.ComponentServer.CategorySymbolNames["Stella"]);
        Assert.Equal(11, components.Count);
        Assert.All(components, c => Assert.Equal(24, c.DisplayIcon.Width));
    }

    [Fact]
    public void EnvironmentScalesTheForceByDensityAndTakesNoiseDefaultsWithoutBoundary()
    {
        StarEnvironment env = (StarEnvironment)new EnvironmentComponent().Solve(2.0, new Vector3d(0, 0, 1), null, null)[0];

        Assert.Equal(2, env.Forces.Z);
        Assert.False(env.isbrepconnect);
        Assert.Equal(0, env.NoiseIndex);
        Assert.Equal(1, env.NoiseFactor);
    }

    [Fact]
    public void SimplexNoiseGivesIndex3AndTheFactor()
    {
        Noise noise = (Noise)new SimplexNoise().Solve(0.3)[0];

        Assert.Equal(3, noise.index);
        Assert.Equal(0.3, noise.factor);
    }

    [Fact]
    public void EnvironmentTakesBoundaryAndSimplexNoise()
    {
        Noise noise = (Noise)new SimplexNoise().Solve(0.3)[0];

        StarEnvironment env = Env(new Vector3d(), Box, noise);

        Assert.True(env.isbrepconnect);
        Assert.Same(Box, env.iBrep);
        Assert.Equal(3, env.NoiseIndex);
        Assert.Equal(0.3, env.NoiseFactor);
    }

    [Fact]
    public void StarInitiatorPropertiesCarryTheAccelerationBounds()
    {
        // The first vector is the maximum acceleration and the second the minimum.
        ParticleInit init = (ParticleInit)new IPA().Solve(new Vector3d(1, 2, 3), new Vector3d(-1, -2, -3))[0];

        Assert.Equal(3, init.MaxAcc.Z);
        Assert.Equal(-2, init.MinAcc.Y);
    }

    [Fact]
    public void StarPropertiesCarryLifeSpanAndInitiation()
    {
        ParticleInit init = new ParticleInit { MaxAcc = new Vector3d(0, 0, 5), MinAcc = new Vector3d(0, 0, -5) };
        ParticleAtr atr = (ParticleAtr)new ParticleAttribute().Solve(7, init)[0];

        Assert.Equal(7, atr.LifeSpan);
        Assert.Equal(5, atr.MaxAcc.Z);
        Assert.Equal(-5, atr.MinAcc.Z);
        // With both inputs null the life span defaults to 20.
        Assert.Equal(20, ((ParticleAtr)new ParticleAttribute().Solve(null, null)[0]).LifeSpan);
    }

    [Fact]
    public void StarEmittingSourceCarriesItsPoints()
    {
        List<Point3d> points = new List<Point3d> { new Point3d(1, 0, 0), new Point3d(0, 2, 0) };
        PointEmittingSource source = (PointEmittingSource)new PointEmitingSource().Solve(points)[0];

        Assert.Equal(points, source.iPts);
    }

    [Fact]
    public void BigBangEmitsAShareOfTheFreeSlotsOrFiveAStepWithoutLimit()
    {
        StarEnvironment env = Env(new Vector3d());
        // Max 50 with speed 0.5 emits 25 stars in the first step, half of the 50 free slots. With
        // max 0 there is no limit and each step adds 5, so two steps give 10.
        Assert.Equal(25, Step(new Bigbang(), env, max: 50, speed: 0.5).Count);

        Bigbang unlimited = new Bigbang();
        Step(unlimited, env, max: 0);
        Assert.Equal(10, Step(unlimited, env, max: 0).Count);
    }

    [Fact]
    public void BigBangStartsStarsAtEmitterPointsOrAtTheOrigin()
    {
        StarEnvironment env = Env(new Vector3d());
        Point3d point = new Point3d(4, 5, 6);
        object source = new PointEmitingSource().Solve(new List<Point3d> { point })[0];

        Assert.Equal(point, Step(new Bigbang(), env, emitter: source)[0].History[0]);
        // Without an emitter the single star starts at the origin.
        Assert.Equal(new Point3d(0, 0, 0), Step(new Bigbang(), env)[0].History[0]);
    }

    [Fact]
    public void BigBangStartsStarsWithAVelocityBetweenTheInitiatorBounds()
    {
        StarEnvironment env = Env(new Vector3d());
        object source = new PointEmitingSource().Solve(new List<Point3d> { new Point3d(1, 1, 1) })[0];
        Vector3d max = new Vector3d(0.3, 0.2, 1), min = new Vector3d(-0.3, 0, 1);

        // Four stars are emitted from one point. Each velocity falls inside the bounds per axis,
        // and each star moves by it in its first step. Equal bounds leave no range, so the
        // velocity is exactly max.
        List<ParticleAtr> stars = Step(new Bigbang(), env, max: 4, emitter: source, init: new IPA().Solve(max, min)[0]);
        ParticleAtr star = Step(new Bigbang(), env, init: new IPA().Solve(max, max)[0]).Single();

        Assert.Equal(4, stars.Count);
        Assert.All(stars, s =>
        {
            Assert.InRange(s.Vel.X, min.X, max.X);
            Assert.InRange(s.Vel.Y, min.Y, max.Y);
            Assert.InRange(s.Vel.Z, min.Z, max.Z);
            Assert.Equal(new Point3d(1, 1, 1) + s.Vel, s.History.Last());
        });
        Assert.Equal(max, star.Vel);
    }

    [Fact]
    public void BigBangAccumulatesAConstantForce()
    {
        Bigbang bigBang = new Bigbang();
        StarEnvironment env = Env(new Vector3d(0, 0, 1));
        // A force of 1 up acts on each step. Step one gives velocity 1 and position z 1; step two
        // gives velocity 2 and position 1 + 2 = 3, and Age counts the two steps.
        Step(bigBang, env);

        ParticleAtr star = Step(bigBang, env).Single();

        Assert.Equal(new Point3d(0, 0, 3), star.History.Last());
        Assert.Equal(2, star.Age);
    }

    [Fact]
    public void BigBangMovesStarsBySimplexNoiseOverTime()
    {
        Noise noise = new Noise { index = 3, factor = 2 };
        Point3d p = new Point3d(1, 2, 3);
        object source = new PointEmitingSource().Solve(new List<Point3d> { p })[0];
        OpenSimplexNoise sn = new OpenSimplexNoise();

        // Index 3 selects simplex noise: the velocity is the factor 2 times three noise values at
        // mixed coordinates of the start point with w 1, and with no force the star moves off its
        // start.
        ParticleAtr star = Step(new Bigbang(), Env(new Vector3d(), null, noise), emitter: source).Single();

        Vector3d expected = new Vector3d(sn.Evaluate(p.Y + p.Z, p.Y, p.Z, 1), sn.Evaluate(p.X, p.X + p.Z, p.Z, 1), sn.Evaluate(p.X, p.Y, p.Y + p.X, 1)) * 2;
        Assert.Equal(expected, star.Vel);
        Assert.NotEqual(p, star.History[1]);
    }

    [Fact]
    public void BigBangPullsStarsTowardAttractors()
    {
        List<Point3d> attractors = new List<Point3d> { new Point3d(0, 0, 4), new Point3d(0, 0, -2) };

        // The star starts at the origin with no velocity, so its first move is the attractors'
        // pull alone.
        ParticleAtr star = Step(new Bigbang(), Env(new Vector3d()), attractors: attractors).Single();

        // Mean of 1/4 up and 1/2 down.
        Assert.Equal(-0.125, star.History[1].Z, 12);

        // A star on an attractor gets no pull from it: the mean of none and 1/4 up.
        attractors = new List<Point3d> { new Point3d(0, 0, 0), new Point3d(0, 0, 4) };
        Assert.Equal(0.125, Step(new Bigbang(), Env(new Vector3d()), attractors: attractors).Single().History[1].Z, 12);
    }

    [Fact]
    public void BigBangRemovesStarsOutsideTheBoundaryOrPastTheirLifeSpan()
    {
        Brep away = new Brep(new Point3d(1, 1, 1), new Point3d(2, 2, 2));
        // A boundary that does not contain the origin drops the new star in the same step, while
        // Box keeps it. With life span 1 a star survives one step and is gone after the second.
        Assert.Empty(Step(new Bigbang(), Env(new Vector3d(), away)));
        Assert.Single(Step(new Bigbang(), Env(new Vector3d(), Box)));

        Bigbang bigBang = new Bigbang();
        StarEnvironment env = Env(new Vector3d());
        Assert.Single(Step(bigBang, env, lifeSpan: 1));
        Assert.Empty(Step(bigBang, env, lifeSpan: 1));
    }

    [Fact]
    public void BigBangResetClearsTheStars()
    {
        Bigbang bigBang = new Bigbang();
        StarEnvironment env = Env(new Vector3d());
        Step(bigBang, env);
        Assert.Equal(2, Step(bigBang, env).Single().Age);

        // Reset discards the aged star, and the same step emits a fresh one of age 1.
        Assert.Equal(1, Step(bigBang, env, reset: true).Single().Age);
    }

    [Fact]
    public void ShowStarsGivesEachStarsLastPoint()
    {
        List<ParticleAtr> stars = new List<ParticleAtr> { Star(new Point3d(0, 0, 0), new Point3d(1, 1, 1)), Star(new Point3d(5, 5, 5)) };

        List<object> points = (List<object>)new LiveParticle().Solve(stars)[0];

        // The output is boxed Point3d values, one per star, each the last point of its History.
        Assert.Equal(new object[] { new Point3d(1, 1, 1), new Point3d(5, 5, 5) }, points);
    }

    [Fact]
    public void StarTrailGivesOnePolylinePerStar()
    {
        ParticleAtr star = Star(new Point3d(0, 0, 0), new Point3d(1, 0, 0), new Point3d(1, 1, 0));

        List<object> curves = (List<object>)new StarLifeghc().Solve(new List<ParticleAtr> { star, Star(new Point3d(2, 2, 2)) })[0];

        // A star with a single point still gives a polyline of one point.
        Assert.Equal(star.History, (Polyline)curves[0]);
        Assert.Single((Polyline)curves[1]);
    }

    [Fact]
    public void RemoveDropsStarsWhosePatternIsFalseAndKeepsThosePastIt()
    {
        List<ParticleAtr> stars = Enumerable.Range(0, 4).Select(i => Star(new Point3d(i, 0, 0))).ToList();

        // The pattern is matched by index. Star 0 is true and kept, stars 1 and 2 are false and
        // dropped, and star 3 lies past the three-entry pattern and is kept.
        List<object> kept = (List<object>)new removestars().Solve(stars, new List<bool> { true, false, false })[0];

        Assert.Equal(new object[] { stars[0], stars[3] }, kept);
    }

    [Fact]
    public void ArrivalForcePullsTowardTheNearestTargetAndSlowsInsideTheRadius()
    {
        List<Point3d> points = new List<Point3d> { new Point3d(0, 0, 0), new Point3d(0, 0, 9.5) };
        List<Point3d> targets = new List<Point3d> { new Point3d(0, 0, 5), new Point3d(0, 0, 10) };

        // The two null inputs take the component's defaults. The origin is 5 from the target at z
        // 5, nearer than the one at z 10, and outside the radius, so both calls give the unit pull
        // 1 up.
        List<object> single = (List<object>)new ArrivalForce().Solve(points, targets.Take(1).ToList(), null, null)[0];
        List<object> nearest = (List<object>)new ArrivalForce().Solve(points, targets, null, null)[0];

        Assert.Equal(1, ((Vector3d)single[0]).Z, 12);
        Assert.Equal(1, ((Vector3d)nearest[0]).Z, 12);
        // 0.5 from the target, inside radius 1: 0.5 * 0.2 * 0.5 / 1.
        Assert.Equal(0.05, ((Vector3d)nearest[1]).Z, 12);
    }

    [Fact]
    public void StarCollidePushesOverlappingPointsApart()
    {
        List<Point3d> points = new List<Point3d> { new Point3d(0, 0, 0), new Point3d(1.5, 0, 0), new Point3d(10, 0, 0) };

        List<object> vectors = (List<object>)new StarBoundry().Solve(points, 1.0)[0];

        // With radius 1 per point, the points at 0 and 1.5 overlap by 2 × 1 − 1.5 = 0.5, and each
        // moves half of it, 0.25, away from the other. The point at 10 overlaps none and gets a
        // zero vector.
        Assert.Equal(-0.25, ((Vector3d)vectors[0]).X, 12);
        Assert.Equal(0.25, ((Vector3d)vectors[1]).X, 12);
        Assert.Equal(new Vector3d(), (Vector3d)vectors[2]);
    }

    [Fact]
    public void SimplexNoiseIsRepeatableSmoothAndWithinUnitRange()
    {
        OpenSimplexNoise a = new OpenSimplexNoise(), b = new OpenSimplexNoise();
        // A seeded Random keeps the sampled points the same on every run.
        Random random = new Random(1);
        double min = 0, max = 0;
        for (int i = 0; i < 20000; i++)
        {
            double x = random.NextDouble() * 50, y = random.NextDouble() * 50, z = random.NextDouble() * 50, w = random.NextDouble() * 50;
            double v = a.Evaluate(x, y, z, w);
            // Two separate instances agree, so the noise carries no per-instance randomness; a
            // 1e-4 step in x and w changes the value by under 0.01.
            Assert.Equal(v, b.Evaluate(x, y, z, w));
            Assert.True(Math.Abs(v - a.Evaluate(x + 1e-4, y, z, w + 1e-4)) < 1e-2);
            min = Math.Min(min, v);
            max = Math.Max(max, v);
        }
        // The extremes must stay within ±1.05 yet reach past ±0.3, so the output spans most of the
        // unit range.
        Assert.InRange(min, -1.05, -0.3);
        Assert.InRange(max, 0.3, 1.05);
    }
}
