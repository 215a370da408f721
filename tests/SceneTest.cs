using System;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The tests share the engine stand-in, so they run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// An empty scene with the game's managers wired as a level scene holds them.
/// </summary>
public abstract class SceneTest
{
    protected readonly Image progressfill;
    protected readonly Text percentagetext, missiontext;
    protected readonly GameObject levelcomplete, briefingpanel;
    protected GameObject controls;

    protected SceneTest()
    {
        Engine.Reset();
        GameManager game = Add<GameManager>("GameManager");
        game.progressfill = progressfill = Add<Image>("ProgressFill");
        progressfill.fillAmount = 0;
        game.percentagetext = percentagetext = Add<Text>("Percentage");
        game.levelcomplete = levelcomplete = Hidden("LevelComplete");
        MissionStatement mission = Add<MissionStatement>("MissionStatement");
        mission.briefingpanel = briefingpanel = Hidden("Briefing");
        mission.missiontext = missiontext = Add<Text>("MissionText");
        Add<CarControls>("CarControls");
    }

    /// <summary>The level script with its Missions, its hidden Controls and the trigger colliders levels 12 to 14 use.</summary>
    protected T Level<T>(params string[] missions) where T : MonoBehaviour
    {
        T level = Add<T>(typeof(T).Name, typeof(BoxCollider), typeof(SphereCollider));
        typeof(T).GetField("Missions").SetValue(level, missions);
        typeof(T).GetField("Controls").SetValue(level, controls = Hidden("Controls"));
        return level;
    }

    /// <summary>Plays the level up to its late start and checks the steps and controls it sets.</summary>
    protected void Started(float seconds, int prog_size)
    {
        Engine.Run(seconds - .1f);
        Assert.False(controls.activeSelf);
        Engine.Run(.2f);
        Assert.Equal(prog_size, GameManager.instance.prog_size);
        Assert.True(controls.activeSelf);
    }

    protected static T Add<T>(string name, params Type[] components) where T : Component
    {
        return new GameObject(name, components).AddComponent<T>();
    }

    protected static GameObject Hidden(string name)
    {
        GameObject gameObject = new GameObject(name);
        gameObject.SetActive(false);
        return gameObject;
    }

    /// <summary>An object at a local position under parent (null: the scene root).</summary>
    protected static Transform Place(string name, Transform parent, float x, float y, float z, params Type[] components)
    {
        Transform transform = new GameObject(name, components).transform;
        transform.SetParent(parent);
        transform.localPosition = new Vector3(x, y, z);
        return transform;
    }

    protected static RectTransform Bar()
    {
        return (RectTransform)new GameObject("ProgressBar", typeof(RectTransform)).transform;
    }

    protected static T Col<T>(Component component) where T : Collider
    {
        return component.GetComponent<T>();
    }

    protected static RCC_CarControllerV3 Car(GameObject vehicle)
    {
        return vehicle.GetComponent<RCC_CarControllerV3>();
    }

    protected static void Near(Vector3 expected, Vector3 actual)
    {
        Assert.True(Math.Abs(expected.x - actual.x) + Math.Abs(expected.y - actual.y) + Math.Abs(expected.z - actual.z) < 1e-3,
            "expected " + expected + ", was " + actual);
    }

    /// <summary>The piece stands on the slot: under its parent, at its local position, angles and scale.</summary>
    protected static void OnSlot(Transform slot, Transform piece)
    {
        Assert.Same(slot.parent, piece.parent);
        Near(slot.localPosition, piece.localPosition);
        Near(slot.localEulerAngles, piece.localEulerAngles);
        Near(slot.localScale, piece.localScale);
    }

    /// <summary>Steps counted so far, read back from the progress bar.</summary>
    protected int Steps
    {
        get { return (int)Math.Round(progressfill.fillAmount * GameManager.instance.prog_size); }
    }

    protected void Briefed(string mission)
    {
        Assert.True(briefingpanel.activeSelf);
        Assert.Equal(mission, missiontext.text);
    }
}
