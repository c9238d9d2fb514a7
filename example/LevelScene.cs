using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// One builder for every Level_stage_level scene: a Universe with its camera, the sleeping elephant,
/// one of each animal (tagged Animals), the item (Items), a dead line, a level timer, first-click
/// and tutorial hints, a platform moving between two points, stage costumes and the ground.
/// Bodies resting on the ground have no gravity, since contacts come from the host.
/// </summary>
public static class LevelScene
{
    public static void Build(string name)
    {
        // A level played on its own has no main scene to play its sounds.
        if (SoundManager.instance == null) MainScene.Sounds();

        Camera camera = Make.Obj("Main Camera").AddComponent<Camera>();
        Make.Obj("Universe").AddComponent<Universe>().mainCamera = camera;

        GameObject elephant = Body("Elephant", 0f, 0f, "Untagged");
        elephant.AddComponent<Elephant>();
        elephant.GetComponent<Rigidbody2D>().mass = 10f;
        elephant.GetComponent<Rigidbody2D>().inertia = 20f;

        GameObject cow = Body("Cow", -3f, 0f, "Animals");
        cow.AddComponent<Cow>();
        GameObject owl = Body("Owl", -2f, 3f, "Animals");
        owl.GetComponent<Rigidbody2D>().bodyType = RigidbodyType2D.Kinematic;
        owl.GetComponent<Rigidbody2D>().gravityScale = 1f;
        owl.AddComponent<Owl>();
        GameObject zebra = Body("Zebra", 3f, 0f, "Animals");
        zebra.GetComponent<Rigidbody2D>().mass = 20f;
        zebra.AddComponent<Zebra>();
        GameObject pig = Body("Pig", -5f, 0f, "Animals");
        pig.AddComponent<Pig>();
        GameObject giraffe = Body("Giraffe", 5f, 0f, "Animals");
        giraffe.AddComponent<Giraffe>();
        GameObject penguin = Body("Penguin", 2f, 2f, "Animals");
        penguin.AddComponent<Penguin>();
        foreach (GameObject tappable in new[] { cow, owl, zebra }) tappable.AddComponent<FirstClick>();

        GameObject itemObj = Make.At("Item", 0f, 4f);
        itemObj.tag = "Items";
        itemObj.AddComponent<Animator>();
        itemObj.AddComponent<Collider2D>();
        Item item = itemObj.AddComponent<Item>();
        item.item = Make.Obj("Sprite", itemObj).AddComponent<SpriteRenderer>();
        item.shadow = Make.Obj("Shadow", itemObj).AddComponent<SpriteRenderer>();
        item.stage1 = Make.Sprite("Banana");
        item.stage2 = Make.Sprite("Horseshoe");
        item.stage3 = Make.Sprite("Coin");
        item.stage4 = Make.Sprite("Snowflake");

        GameObject deadLineObj = Make.At("DeadLine", 0f, -5f);
        deadLineObj.AddComponent<SpriteRenderer>();
        deadLineObj.AddComponent<Collider2D>();
        DeadLine deadLine = deadLineObj.AddComponent<DeadLine>();
        deadLine.time = 3;
        deadLine.animals = new List<GameObject> { pig, giraffe };
        deadLine.timerAnimals = new List<GameObject> { owl };
        deadLine.queAnimals = new List<GameObject> { zebra, penguin };

        GameObject timer = Make.At("LevelTimer", 0f, 6f);
        timer.AddComponent<LevelTimer>().timer = 20;
        Make.Obj("Text", timer).AddComponent<TextMesh>();

        Hint("Tutorial1", cow, 0);
        Hint("Tutorial2", zebra, 1);

        GameObject platform = Make.At("Platform", 6f, 0f);
        platform.AddComponent<Rigidbody2D>().bodyType = RigidbodyType2D.Kinematic;
        platform.AddComponent<Collider2D>();
        MoveObjectByPoints mover = platform.AddComponent<MoveObjectByPoints>();
        mover.speed = 2f;
        mover.delayInPoint = 0.5f;
        mover.points = new List<GameObject> { Make.At("Point1", 6f, 3f), Make.At("Point2", 2f, 3f) };

        Suit suit = Make.Obj("Suit").AddComponent<Suit>();
        // Hidden: Suit shows them in stages 2 and 3 and leaves the other stages as the scene holds them.
        suit.wildwest = new List<GameObject> { Make.Obj("CowboyHat", cow, false), Make.Obj("CowboyHat", zebra, false) };
        suit.pirates = new List<GameObject> { Make.Obj("PirateHat", owl, false), Make.Obj("PirateHat", pig, false) };

        Make.At("Ground", 0f, -1f).AddComponent<Collider2D>();
    }

    static GameObject Body(string name, float x, float y, string tag)
    {
        GameObject go = Make.At(name, x, y);
        go.tag = tag;
        go.AddComponent<Animator>();
        go.AddComponent<Collider2D>();
        go.AddComponent<Rigidbody2D>().gravityScale = 0f;
        return go;
    }

    /// <summary>A tutorial hint over an animal; it shows when its turn comes and moves on when tapped.</summary>
    static void Hint(string name, GameObject over, int turn)
    {
        GameObject go = Make.At(name, over.transform.position.x, over.transform.position.y + 1.5f);
        go.AddComponent<Collider2D>();
        Tutorial tutorial = go.AddComponent<Tutorial>();
        tutorial.isActive = true;
        tutorial.quie = turn;
        tutorial.tutorial = Make.Obj("Hint", go, false);
    }
}
