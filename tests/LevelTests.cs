/*
 * Xunit scene tests for levels 2 to 7. Each test builds a level object through the SceneTest
 * helpers, wires the fields the level reads, plays it past its timed briefing and start, and then
 * drives trigger contacts, trigger stays or particle hits through Engine. Progress is checked
 * through Steps, which reads the step count back from the shared progress bar, so a counted action
 * shows as a whole step against the level's prog_size. Timings are split just before and just
 * after a threshold, so each assertion pins when an effect happens as well as what it is.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class Level2Tests : SceneTest
{
    [Fact]
    public void DrillingHidesEachGroundCubeOnceAndCountsIt()
    {
        Level_2.Level2 level = Level<Level_2.Level2>("Drill the ground", "unused");
        level.drillcontrols = Hidden("DrillControls");
        Level_2.Driller driller = Add<Level_2.Driller>("DrillTip", typeof(SphereCollider));
        driller.particle = Add<ParticleSystem>("Dust");
        // A cube tagged GroundCubes is set against an untagged rock, so the test can show that
        // only the tag makes a contact count.
        Transform cube = Place("Cube", null, 3, 0, 1, typeof(MeshCollider));
        cube.tag = "GroundCubes";
        Transform rock = Place("Rock", null, 5, 0, 1, typeof(MeshCollider));
        // At 4.9 seconds the briefing must still be hidden. Started(.1f, 35) then runs 0 and .2
        // more seconds, so the controls and the 35-step size appear between 4.9 and 5.1 seconds,
        // together with the briefing.
        Engine.Run(4.9f);
        Assert.False(briefingpanel.activeSelf);
        Started(.1f, 35);
        Briefed("Drill the ground");
        Assert.True(level.drillcontrols.activeSelf);

        // The contact disables the cube's collider at once, but its effects are delayed: nothing
        // counts at .48 seconds, and by .5 seconds the dust sits on the cube with 200 particles,
        // the cube is hidden and one step is counted.
        Engine.Touch(Col<SphereCollider>(driller), Col<MeshCollider>(cube));
        Assert.False(Col<MeshCollider>(cube).enabled);
        Engine.Run(.48f);
        Assert.Equal(0, Steps);
        Engine.Run(.02f);
        Near(cube.position, driller.particle.transform.position);
        Assert.Equal(200, driller.particle.particleCount);
        Assert.False(cube.gameObject.activeSelf);
        Assert.Equal(1, Steps);

        // The cube's collider is already disabled and the rock has no GroundCubes tag, so neither
        // contact adds a step and the rock stays active.
        Engine.Touch(Col<SphereCollider>(driller), Col<MeshCollider>(cube));
        Engine.Touch(Col<SphereCollider>(driller), Col<MeshCollider>(rock));
        Engine.Run(1);
        Assert.Equal(1, Steps);
        Assert.True(rock.gameObject.activeSelf);
    }

    [Fact]
    public void DustRenamesTheMatchingCubeAndGrowsItsChildLinearly()
    {
        ParticleSystem dust = Add<ParticleSystem>("Dust");
        Level_2.DustParticle filler = dust.gameObject.AddComponent<Level_2.DustParticle>();
        filler.objectname = "Hole";
        filler.newname = "Filled";
        // Only the first cube's name matches objectname, so the rock works as the control case for
        // the rename, collider and growth effects.
        Transform[] cubes = { Place("Hole", null, 0, 0, 0, typeof(BoxCollider)), Place("Rock", null, 2, 0, 0, typeof(BoxCollider)) };
        foreach (Transform cube in cubes)
        {
            // Each child fill starts at zero scale with its renderer off, so enabling and growth
            // show only on the hit that matches.
            Place("Fill", cube, 0, 0, 0, typeof(MeshRenderer)).localScale = Vector3.zero;
            cube.GetChild(0).GetComponent<MeshRenderer>().enabled = false;
            Engine.ParticleHit(dust, Col<BoxCollider>(cube));
        }
        Assert.Equal("Filled", cubes[0].name);
        Assert.False(Col<BoxCollider>(cubes[0]).enabled);
        Assert.True(cubes[0].GetChild(0).GetComponent<MeshRenderer>().enabled);
        // Growth is linear at (.5, .125, .5) per second: 1 second gives (.5, .125, .5) and 2
        // seconds give (1, .25, 1).
        Engine.Run(1);
        Near(new Vector3(.5f, .125f, .5f), cubes[0].GetChild(0).localScale);
        Engine.Run(1);
        Near(new Vector3(1, .25f, 1), cubes[0].GetChild(0).localScale);
        Assert.Equal("Rock", cubes[1].name);
        Assert.True(Col<BoxCollider>(cubes[1]).enabled);
        Near(Vector3.zero, cubes[1].GetChild(0).localScale);
    }
}

public class Level3Tests : SceneTest
{
    [Fact]
    public void EachStoneInTheDropAreaCountsUntilTheLevelCompletes()
    {
        Level_3.Level3 level = Level<Level_3.Level3>("Bring the stones");
        level.vehicle = Add<RCC_CarControllerV3>("Truck");
        // Control starts off so the test can show that the level itself turns it on at start.
        level.vehicle.canControl = false;
        level.rainSkyBox = new Material();
        BoxCollider area = Add<BoxCollider>("DropArea", typeof(Level_3.DropArea));
        BoxCollider[] stones = Enumerable.Range(0, 3).Select(i => Add<BoxCollider>("Stone")).ToArray();
        foreach (BoxCollider stone in stones)
        {
            stone.tag = "Stone";
        }
        // The briefing appears by .1 seconds. Started(5, 3) then shows that control and the rain
        // skybox arrive with the controls at about 5 seconds.
        Engine.Run(.1f);
        Briefed("Bring the stones");
        Assert.False(level.vehicle.canControl);
        Started(5, 3);
        Assert.True(level.vehicle.canControl);
        Assert.Same(level.rainSkyBox, RenderSettings.skybox);

        Engine.Touch(area, stones[0]);
        Engine.Touch(area, stones[1]);
        // The rock has no Stone tag, so the fill after three contacts is 2/3, two of the three
        // steps.
        Engine.Touch(area, Add<BoxCollider>("Rock"));
        Assert.Equal(2 / 3f, progressfill.fillAmount, 3);
        Assert.False(levelcomplete.activeSelf);
        // The last stone fills the bar, which must show the level-complete panel and "100%".
        Engine.Touch(area, stones[2]);
        Assert.True(levelcomplete.activeSelf);
        Assert.Equal("100%", percentagetext.text);
    }
}

public class Level4Tests : SceneTest
{
    [Fact]
    public void ParkingBuildsTheWallAndCompletesTheLevel()
    {
        Level_4.Level4 level = Level<Level_4.Level4>("Park by the wall", "unused");
        level.actualwall = Hidden("Wall");
        level.vehicle = Add<RCC_CarControllerV3>("Truck", typeof(Rigidbody), typeof(BoxCollider));
        level.vehicle.tag = "Player";
        level.black = Add<Image>("Black");
        // Slots sit under two parents, apart from the loose pieces, so OnSlot can check that each
        // piece is reparented as well as moved.
        Transform pillarSlots = Place("PillarSlots", null, 10, 0, 0), stoneSlots = Place("StoneSlots", null, 10, 0, 5);
        level.pillarspos = new[] { Place("P0", pillarSlots, 0, 1, 0), Place("P1", pillarSlots, 4, 1, 0) };
        level.stonespos = new[] { Place("S0", stoneSlots, 1, 0, 0), Place("S1", stoneSlots, 2, 0, 0), Place("S2", stoneSlots, 3, 0, 0) };
        // One pillar slot is rotated and one stone slot is scaled, so the check needs angles and
        // scale copied from the slot, not only position.
        level.pillarspos[1].localEulerAngles = new Vector3(0, 90, 0);
        level.stonespos[2].localScale = new Vector3(2, 1, 1);
        level.pillars = new[] { Place("Pillar0", null, -3, 0, 0), Place("Pillar1", null, -4, 0, 0) };
        level.stones = new[] { Place("Stone0", null, -3, 0, 2), Place("Stone1", null, -4, 0, 2), Place("Stone2", null, -5, 0, 2) };
        BoxCollider parking = Add<BoxCollider>("Parking", typeof(Level_4.Parking));

        Started(5, 1);
        Briefed("Park by the wall");
        // Parking must stop the truck at once: control off, rigidbody kinematic, and both the
        // level Controls and the parking trigger hidden.
        Engine.Touch(parking, Col<BoxCollider>(level.vehicle));
        Assert.False(level.vehicle.canControl);
        Assert.True(level.vehicle.GetComponent<Rigidbody>().isKinematic);
        Assert.False(level.Controls.activeSelf || parking.gameObject.activeSelf);

        // After 3 seconds every pillar and stone must stand on its paired slot. The pairs come
        // from zipping the slot and piece arrays by index.
        Engine.Run(3);
        foreach (var (slot, piece) in level.pillarspos.Zip(level.pillars).Concat(level.stonespos.Zip(level.stones)))
        {
            OnSlot(slot, piece);
        }
        Assert.True(level.actualwall.activeSelf);
        Assert.False(pillarSlots.gameObject.activeSelf || stoneSlots.gameObject.activeSelf);
        Assert.True(levelcomplete.activeSelf);
    }
}

public class Level5Tests : SceneTest
{
    [Fact]
    public void EachParkingStacksTheNextTrailerCubeOnce()
    {
        Level_5.Level5 level = Level<Level_5.Level5>("Stack the cubes");
        BoxCollider truck = Add<BoxCollider>("Truck");
        truck.tag = "Player";
        Transform trailer = Place("Trailer", null, 0, 0, -5);
        level.trailer_localPOs = Place("TrailerSpot", trailer, 0, 1, 0);
        // Three cubes ride on the trailer. The parkings take them from the end of the array, so
        // Cube2 goes first and Cube0 is left behind.
        level.totalcubes = Enumerable.Range(0, 3).Select(i => Place("Cube" + i, trailer, i, 1, 2)).ToArray();
        level.cubesparent = new[] { Place("Stack0", null, 20, 0, 0), Place("Stack1", null, 30, 0, 0) };
        level.cubespos = new[] { Place("Pos0", null, 20, 0, 0), Place("Pos1", null, 30, 0, 0) };
        foreach (Transform pos in level.cubespos)
        {
            for (int i = 0; i < 3; i++)
            {
                Place("Piece" + i, pos, 0, i, 0).localScale = new Vector3(2, 1, 2 + i);
                // In each stack position only piece 0 starts visible. Stacked later expects pieces
                // 1 and 2 to be shown with their local layout unchanged.
                pos.GetChild(i).gameObject.SetActive(i == 0);
            }
        }
        BoxCollider[] spots = { Add<BoxCollider>("Spot0", typeof(Level_5.Parking)), Add<BoxCollider>("Spot1", typeof(Level_5.Parking)) };

        // A prog_size of 122 makes each stacked cube a single step.
        Started(5, 122);
        Engine.Touch(spots[0], truck);
        // A second contact with the same spot must not stack a second cube. Steps is still 1 after
        // the run.
        Engine.Touch(spots[0], truck);
        // By .26 seconds the last cube has reached the trailer spot, before it moves on to the
        // stack.
        Engine.Run(.26f);
        Near(level.trailer_localPOs.position, level.totalcubes[2].position);
        Engine.Run(3);
        Stacked(level.cubespos[0], level.cubesparent[0], level.totalcubes[2]);
        Assert.Equal(1, Steps);

        // The second spot takes the next cube from the end, Cube1, and Cube0 stays parented to the
        // trailer.
        Engine.Touch(spots[1], truck);
        Engine.Run(3);
        Stacked(level.cubespos[1], level.cubesparent[1], level.totalcubes[1]);
        Assert.Same(trailer, level.totalcubes[0].parent);
        Assert.Equal(2, Steps);
    }

    /// <summary>
    /// Checks that the cube takes piece 0's world position and local scale under the stack's
    /// parent, and that pieces 1 and 2 are shown with local position (0, i, 0) and scale (2, 1, 2 +
    /// i).
    /// </summary>
    static void Stacked(Transform pos, Transform parent, Transform cube)
    {
        Assert.Same(parent, cube.parent);
        Near(pos.GetChild(0).position, cube.position);
        Near(pos.GetChild(0).localScale, cube.localScale);
        for (int i = 1; i < 3; i++)
        {
            Assert.True(pos.GetChild(i).gameObject.activeSelf);
            Near(new Vector3(0, i, 0), pos.GetChild(i).localPosition);
            Near(new Vector3(2, 1, 2 + i), pos.GetChild(i).localScale);
        }
    }
}

public class Level6Tests : SceneTest
{
    [Fact]
    public void BriefsAtOnceThenHandsOverTheControls()
    {
        Level<Level_6.Level6>("Roll the road");
        Engine.Run(.1f);
        // Level 6 briefs by .1 seconds, unlike level 2. The controls come at about 5 seconds with
        // 8 steps.
        Briefed("Roll the road");
        Started(4.9f, 8);
    }

    [Fact]
    public void RollerFlattensAGroundCubeAndCountsItOnce()
    {
        Level<Level_6.Level6>("Roll the road");
        BoxCollider roller = Add<BoxCollider>("Roller", typeof(Roller));
        MeshCollider cube = Add<MeshCollider>("Cube");
        cube.tag = "GroundCubes";
        Started(5, 8);
        // Each stay lowers the cube's y scale by .1: three stays take it from 1 to .7.
        for (int i = 0; i < 3; i++)
        {
            Engine.Stay(roller, cube);
        }
        Assert.Equal(.7f, cube.transform.localScale.y, 3);
        for (int i = 0; i < 20; i++)
        {
            Engine.Stay(roller, cube);
        }
        // Twenty more stays push y to .2 or below. The cube is then untagged and its collider
        // disabled, so it counts once and further stays find no GroundCubes cube.
        Assert.True(cube.transform.localScale.y <= .2f);
        Assert.True(cube.CompareTag("Untagged") && !cube.enabled);
        Assert.Equal(1, Steps);
    }
}

public class Level7Tests : SceneTest
{
    [Fact]
    public void ParticleHitsCountEachCubeOnceAndGrowIt()
    {
        Level<Level_7.Level7>("Pour the base");
        ParticleSystem pour = Add<ParticleSystem>("Pour");
        Level_7.DropArea area = pour.gameObject.AddComponent<Level_7.DropArea>();
        area.finalSize = new Vector3(1, 2, 1);
        BoxCollider[] cubes = { Add<BoxCollider>("A", typeof(MeshRenderer)), Add<BoxCollider>("B", typeof(MeshRenderer)) };
        foreach (BoxCollider cube in cubes)
        {
            cube.tag = "GroundCubes";
            cube.GetComponent<MeshRenderer>().enabled = false;
        }
        Started(5, 19);

        Engine.ParticleHit(pour, cubes[0]);
        Engine.ParticleHit(pour, cubes[1]);
        // A second hit on cube A is not counted again, so Steps stays 2. The first hit already
        // disabled its collider.
        Engine.ParticleHit(pour, cubes[0]);
        Assert.Equal(2, Steps);
        Assert.False(cubes[0].enabled);
        // About .02 seconds after the hits, each cube is at zero scale with its renderer enabled,
        // so growth starts from nothing.
        Engine.Run(.02f);
        foreach (BoxCollider cube in cubes)
        {
            Near(Vector3.zero, cube.transform.localScale);
            Assert.True(cube.GetComponent<MeshRenderer>().enabled);
        }
        // After 2 more seconds both cubes reach finalSize, and the growth adds no steps.
        Engine.Run(2);
        foreach (BoxCollider cube in cubes)
        {
            Near(area.finalSize, cube.transform.localScale);
        }
        Assert.Equal(2, Steps);
    }
}
