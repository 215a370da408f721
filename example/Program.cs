using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Level_4;

/// <summary>
/// Plays the host's part for level 4: builds the scene as the level's Unity scene holds it, plays
/// the briefing, drives the vehicle into the parking spot and prints what the level did.
/// </summary>
public static class Program
{
    static T Add<T>(string name, params Type[] components) where T : Component
    {
        // The object is active when the component is added, so the component's Awake runs inside
        // AddComponent.
        return new GameObject(name, components).AddComponent<T>();
    }

    static GameObject Hidden(string name)
    {
        GameObject gameObject = new GameObject(name);
        gameObject.SetActive(false);
        return gameObject;
    }

    static Transform Place(string name, Transform parent, float x, float y, float z)
    {
        Transform transform = new GameObject(name).transform;
        transform.SetParent(parent);
        // Set after SetParent, so the coordinates are local: PillarSlot1 at (6, 1, 0) under
        // PillarSlots at (10, 0, 0) sits at world (16, 1, 0).
        transform.localPosition = new Vector3(x, y, z);
        return transform;
    }

    public static void Main()
    {
        GameManager game = Add<GameManager>("GameManager");
        game.progressfill = Add<Image>("ProgressFill");
        game.progressfill.fillAmount = 0;
        game.percentagetext = Add<Text>("Percentage");
        game.levelcomplete = Hidden("LevelComplete");
        MissionStatement mission = Add<MissionStatement>("MissionStatement");
        mission.briefingpanel = Hidden("Briefing");
        mission.missiontext = Add<Text>("MissionText");

        Level4 level = Add<Level4>("Level4");
        level.Missions = new[] { "Park the truck by the wall to build it.", "Well done!" };
        level.Controls = Hidden("Controls");
        level.actualwall = Hidden("Wall");
        level.vehicle = Add<RCC_CarControllerV3>("Truck", typeof(Rigidbody), typeof(BoxCollider));
        level.vehicle.tag = "Player";
        level.black = Add<Image>("Black");
        level.black.color = new Color(0, 0, 0, 0);
        Transform pillarspos = Place("PillarSlots", null, 10, 0, 0), stonespos = Place("StoneSlots", null, 10, 0, 0);
        level.pillarspos = new[] { Place("PillarSlot0", pillarspos, 0, 1, 0), Place("PillarSlot1", pillarspos, 6, 1, 0) };
        level.stonespos = new[] { Place("StoneSlot0", stonespos, 1.5f, .5f, 0), Place("StoneSlot1", stonespos, 3, .5f, 0), Place("StoneSlot2", stonespos, 4.5f, .5f, 0) };
        level.pillars = new[] { Place("Pillar0", null, -4, 0, 3), Place("Pillar1", null, -5, 0, 3) };
        level.stones = new[] { Place("Stone0", null, -4, 0, 5), Place("Stone1", null, -5, 0, 5), Place("Stone2", null, -6, 0, 5) };
        BoxCollider parking = Add<BoxCollider>("Parking", typeof(Parking));

        // 300 frames of 0.02 s; the first frame calls Start on every enabled behaviour of an
        // active object.
        Engine.Run(6);
        Console.WriteLine("Briefing: " + mission.missiontext.text);
        Console.WriteLine("Controls on: " + level.Controls.activeSelf);

        // Delivered only if both colliders are enabled and their objects active; the parking's
        // behaviours get the truck's collider, and the truck's get the parking's.
        Engine.Touch(parking, level.vehicle.GetComponent<BoxCollider>());
        Engine.Run(3);
        Console.WriteLine("Vehicle controllable: " + level.vehicle.canControl);
        foreach (var (piece, slot) in level.pillars.Zip(level.pillarspos).Concat(level.stones.Zip(level.stonespos)))
        {
            Console.WriteLine(piece.name + " ended at " + piece.position + " under " + piece.parent.name + "; " + slot.name + " is at " + slot.position);
        }
        Console.WriteLine("Wall shown: " + level.actualwall.activeSelf + ", slots hidden: " + !(pillarspos.gameObject.activeSelf || stonespos.gameObject.activeSelf));
        Console.WriteLine("Progress: " + game.percentagetext.text);
        Console.WriteLine("Level complete: " + game.levelcomplete.activeSelf);
    }
}
