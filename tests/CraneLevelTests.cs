using System.Linq;
using com.ootii.Cameras;
using UnityEngine;
using Xunit;

public class Level12Tests : SceneTest
{
    [Fact]
    public void TriggerPickAndDropBuildTheBridge()
    {
        level_12.Level12 level = Level<level_12.Level12>("Drive to the stones", "Pick a stone", "Drop it by the river");
        level.cam = Add<CameraController>("Camera");
        OrbitFollowMotor orbit = new OrbitFollowMotor { IsActive = true };
        SplineMotor spline = new SplineMotor();
        level.cam.Motors.AddRange(new CameraMotor[] { orbit, spline });
        level.Vehicle = new GameObject("Forklift", typeof(RCC_CarControllerV3), typeof(BoxCollider));
        RCC_CarControllerV3 truck = Add<RCC_CarControllerV3>("Truck");
        level.progressbar = Bar();
        level.pointer = Hidden("Pointer");
        level.arrows = new GameObject("Arrows");
        level.droparea = Hidden("DropArea");
        level.bridgeParent = Place("Bridge", null, 50, 0, 0);
        level.camfocus = Place("CamFocus", null, 50, 5, 0);
        Transform slots = Place("Slots", null, 40, 0, 0);
        level.woodPlankspos = new[] { Place("PlankPos0", slots, 0, 1, 0), Place("PlankPos1", slots, 0, 1, 2) };
        level.fencepos = new[] { Place("FencePos0", slots, 1, 2, 0), Place("FencePos1", slots, 1, 2, 2) };
        // A turned slot makes the angle check below fail for a piece placed with the wrong
        // rotation.
        level.fencepos[1].localEulerAngles = new Vector3(0, 180, 0);
        level.woodplanks = new[] { Place("Plank0", null, 0, 0, 0), Place("Plank1", null, 1, 0, 0) };
        level.fence = new[] { Place("Fence0", null, 2, 0, 0), Place("Fence1", null, 3, 0, 0) };

        Engine.Run(.1f);
        Briefed("Drive to the stones");
        Started(5, 4);
        // FindObjectsOfType lists components in creation order, so the forklift, made before the
        // truck, comes first.
        Assert.Equal(new[] { Car(level.Vehicle), truck }, CarControls.instance.vehicles);
        Assert.Same(level.Vehicle.transform, level.cam.Anchor);
        Engine.Run(1);
        // After another second the bar's y is -50, compared to three decimal places.
        Assert.Equal(-50, level.progressbar.anchoredPosition.y, 3);

        Engine.Touch(Col<SphereCollider>(level), Col<BoxCollider>(level.Vehicle.transform));
        // The first contact disables the trigger, so Engine.Touch drops this repeat and the step
        // count stays at 1.
        Engine.Touch(Col<SphereCollider>(level), Col<BoxCollider>(level.Vehicle.transform));
        Assert.False(Col<SphereCollider>(level).enabled);
        Briefed("Pick a stone");
        Assert.True(level.pointer.activeSelf && !level.arrows.activeSelf);
        Assert.Equal(1, Steps);

        // Called directly, in the level's order; each of Picked and Animation advances the
        // progress one step.
        level.Picked();
        Briefed("Drop it by the river");
        Assert.True(!level.pointer.activeSelf && level.arrows.activeSelf && level.droparea.activeSelf);
        Assert.Equal(2, Steps);

        level.Animation();
        Assert.False(level.droparea.activeSelf || level.Controls.activeSelf || Car(level.Vehicle).canControl);
        Assert.True(spline.IsActive && !orbit.IsActive);
        Assert.Same(level.camfocus, level.cam.Anchor);
        Assert.Equal(3, Steps);
        // 50 frames; the pieces must reach their slots under bridgeParent within them.
        Engine.Run(1);
        foreach (var (slot, piece) in level.woodPlankspos.Zip(level.woodplanks).Concat(level.fencepos.Zip(level.fence)))
        {
            Assert.Same(level.bridgeParent, piece.parent);
            Near(slot.position, piece.position);
            Near(slot.eulerAngles, piece.eulerAngles);
        }
        Assert.True(levelcomplete.activeSelf);
    }
}

public class Level13Tests : SceneTest
{
    [Fact]
    public void CranesLoadAndUnloadThePillars()
    {
        Level_13.Level13 level = Level<Level_13.Level13>("Load the pillars");
        level.camera1 = Add<CameraController>("Camera");
        level.Vehicle1 = new GameObject("Crane1", typeof(RCC_CarControllerV3), typeof(MobileCrane));
        level.Vehicle2 = new GameObject("Truck", typeof(RCC_CarControllerV3), typeof(BoxCollider)) { tag = "Player" };
        level.Vehicle3 = new GameObject("Crane3", typeof(RCC_CarControllerV3), typeof(MobileCrane));
        // The truck starts locked; it becomes drivable only once the first crane has loaded the
        // bed.
        Car(level.Vehicle2).canControl = false;
        level.MCraneControls = Hidden("CraneControls");
        level.progressbar = Bar();
        level.pointer1 = new GameObject("Pointer1");
        level.pointer2 = new GameObject("Pointer2");
        level.arrows = new GameObject("Arrows");
        level.pillarsplace = Place("PillarsPlace", null, 40, 0, 0, typeof(BoxCollider)).gameObject;
        level.MCrane1 = Add<AttachOnCollision_QR2>("Rope1", typeof(SphereCollider));
        level.MCrane2 = Add<AttachOnCollision_QR2>("Rope2", typeof(SphereCollider));
        level.pillars = Enumerable.Range(0, 4).Select(i => Place("Pillar" + i, null, i * 2, 0, 0, typeof(BoxCollider))).ToArray();
        foreach (Transform pillar in level.pillars)
        {
            pillar.tag = "Pickable";
        }
        Level_13.LoadPillars bed = Loader(Place("TruckBed", null, 20, 1, 0, typeof(BoxCollider)), level.MCrane1, level);
        Level_13.LoadPillars place = Loader(level.pillarsplace.transform, level.MCrane2, level);

        // 7.1 s is 355 frames; the checks below need the level's start-up finished by then.
        Engine.Run(7.1f);
        Assert.True(level.MCraneControls.activeSelf);
        Assert.Same(level.Vehicle1.transform, level.camera1.Anchor);
        Assert.Equal(10, GameManager.instance.prog_size);
        Assert.False(Car(level.Vehicle3).canControl || level.Vehicle3.GetComponent<MobileCrane>().enabled);
        // The pillar still carries the Pickable tag, not Picked, so this touch must not count.
        Engine.Touch(Col<BoxCollider>(bed), Col<BoxCollider>(level.pillars[0]));
        Assert.Equal(0, Steps);

        // Four pillars take the bar from 0 to 5 steps here, and the second Unload takes it from 5
        // to 10, the prog_size.
        Unload(level.MCrane1, bed, level.pillars);
        Assert.False(Col<BoxCollider>(bed).enabled);
        Assert.Equal(5, Steps);
        Assert.True(level.arrows.activeSelf && level.Controls.activeSelf && !level.MCraneControls.activeSelf);
        Assert.False(Car(level.Vehicle1).canControl || level.Vehicle1.GetComponent<MobileCrane>().enabled);
        Assert.Same(level.Vehicle2.transform, level.camera1.Anchor);
        Assert.True(Car(level.Vehicle2).canControl);

        // The truck reaching the level's trigger hands control to crane 3 and its crane controls.
        Engine.Touch(Col<BoxCollider>(level), Col<BoxCollider>(level.Vehicle2.transform));
        Assert.True(level.MCraneControls.activeSelf && !level.Controls.activeSelf && !level.arrows.activeSelf);
        Assert.Same(level.Vehicle3.transform, level.camera1.Anchor);
        Assert.False(Car(level.Vehicle2).canControl);
        Assert.True(level.Vehicle3.GetComponent<MobileCrane>().enabled && Car(level.Vehicle3).canControl);
        foreach (Transform pillar in level.pillars)
        {
            Assert.True(pillar.CompareTag("Pickable") && Col<BoxCollider>(pillar).isTrigger);
            // NameToLayer gives a name the same number on every call, so this matches the layer
            // the level set.
            Assert.Equal(LayerMask.NameToLayer("Stones"), pillar.gameObject.layer);
        }
        // The pick arrow floats 3 above the first pillar, and the drop arrow sits on the place.
        Near(level.pillars[0].position + new Vector3(0, 3, 0), level.pointer1.transform.position);
        Near(level.pillarsplace.transform.position, level.pointer2.transform.position);

        Unload(level.MCrane2, place, level.pillars);
        Assert.Equal(10, Steps);
        Assert.True(levelcomplete.activeSelf);
        Assert.False(Car(level.Vehicle2).canControl || level.Controls.activeSelf);
    }

    static Level_13.LoadPillars Loader(Transform at, AttachOnCollision_QR2 rope, Level_13.Level13 level)
    {
        // Added to an active object, so any Awake the loader has runs now, before the fields below
        // are set.
        Level_13.LoadPillars loader = at.gameObject.AddComponent<Level_13.LoadPillars>();
        Transform slots = Place("Slots", at, 0, 0, 0);
        loader.pos = Enumerable.Range(0, 4).Select(i => Place("Slot" + i, slots, i, 1, 0)).ToArray();
        // The last slot is turned 90 degrees about z, so one pillar must also land rotated.
        loader.pos[3].localEulerAngles = new Vector3(0, 0, 90);
        loader.pickarrow = level.pointer1;
        loader.droparrow = level.pointer2;
        loader.rope = rope;
        return loader;
    }

    /// <summary>The rope picks each pillar and lowers it into the loader, as the crane's driver would.</summary>
    void Unload(AttachOnCollision_QR2 rope, Level_13.LoadPillars loader, Transform[] pillars)
    {
        for (int i = 0; i < pillars.Length; i++)
        {
            Engine.Touch(Col<SphereCollider>(rope), Col<BoxCollider>(pillars[i]));
            Assert.True(pillars[i].CompareTag("Picked"));
            Engine.Touch(Col<BoxCollider>(loader), Col<BoxCollider>(pillars[i]));
            Assert.False(loader.droparrow.activeSelf);
            if (i + 1 < pillars.Length)
            {
                // The pick arrow has already moved to 2 above the next pillar before the dropped
                // one settles.
                Near(pillars[i + 1].position + new Vector3(0, 2, 0), loader.pickarrow.transform.position);
            }
            // 30 frames for the pillar to settle into slot i.
            Engine.Run(.6f);
            OnSlot(loader.pos[i], pillars[i]);
        }
    }
}

public class Level14Tests : SceneTest
{
    [Fact]
    public void PickedLoadInTheTriggerBuildsTheBase()
    {
        Level14.Level14 level = Level<Level14.Level14>("Lift the load");
        level.camera1 = Add<CameraController>("Camera");
        level.Vehicle1 = new GameObject("Crane", typeof(RCC_CarControllerV3));
        level.progressbar = Bar();
        level.pointer1 = new GameObject("Pointer1");
        level.MCrane1 = Add<AttachOnCollision_QR2>("Rope", typeof(SphereCollider));
        BoxCollider load = Add<BoxCollider>("Load");
        load.tag = "Pickable";
        Transform baseSlots = Place("BaseSlots", null, 30, 0, 0), boundrySlots = Place("BoundrySlots", null, 30, 1, 0);
        level.basepos = new[] { Place("Base0", baseSlots, 0, 0, 0), Place("Base1", baseSlots, 2, 0, 0) };
        level.boundriespos = new[] { Place("Boundry0", boundrySlots, 0, 0, 1), Place("Boundry1", boundrySlots, 2, 0, 1) };
        // The second wall slot is turned 90 degrees about y, so one wall has to arrive rotated.
        level.boundriespos[1].localEulerAngles = new Vector3(0, 90, 0);
        level.base_plates = new[] { Place("Plate0", null, 0, 0, 9), Place("Plate1", null, 1, 0, 9) };
        level.boundries = new[] { Place("Wall0", null, 2, 0, 9), Place("Wall1", null, 3, 0, 9) };

        Engine.Run(.1f);
        Briefed("Lift the load");
        Started(7, 3);
        Assert.Same(level.Vehicle1.transform, level.camera1.Anchor);
        Engine.Run(1);
        Assert.Equal(-50, level.progressbar.anchoredPosition.y, 3);

        // The load is not picked yet, so the trigger ignores it.
        Engine.Touch(Col<BoxCollider>(level), load);
        Assert.Equal(0, Steps);
        Engine.Touch(Col<SphereCollider>(level.MCrane1), load);
        Engine.Touch(Col<BoxCollider>(level), load);
        Assert.False(Col<BoxCollider>(level).enabled || level.Controls.activeSelf || level.pointer1.activeSelf);
        Assert.Same(baseSlots, level.camera1.Anchor);
        // The rope has let go, leaving the load at the scene root.
        Assert.Null(load.transform.parent);
        Assert.Equal(1, Steps);
        // 75 frames for the plates and walls to reach their slots.
        Engine.Run(1.5f);
        foreach (var (slot, piece) in level.basepos.Zip(level.base_plates).Concat(level.boundriespos.Zip(level.boundries)))
        {
            OnSlot(slot, piece);
        }
        Assert.True(levelcomplete.activeSelf);
    }
}
