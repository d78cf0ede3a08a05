// Stage1..Stage40 and Round1Stage1 from one builder, and the stage resources: balls, pins, gimmicks, figures, effects, physic materials.
using System.Collections.Generic;
using UnityEngine;
using static Build;

public static class Stages
{
    static readonly Dictionary<string, PhysicMaterial> mats = new Dictionary<string, PhysicMaterial>();
    static GameObject pin, redPin, blockGreen, blockStatic, blockStaticAround, bumper, boomFx, boomCollider, giftFx;

    public static void Register()
    {
        foreach (string n in new[] { "BallMiddle", "BallLarge", "BallHeavy", "BallPolyhedron", "BallExplosive", "BowlingPin", "GroundCommon", "Block", "BlockStatic", "BlockStaticAround", "Bumper" })
            Host.RegisterResource("physic/" + n, mats[n] = new PhysicMaterial(n));
        mats["Bumper"].bounciness = 1f;
        mats["Bumper"].bounceCombine = PhysicMaterialCombine.Maximum;

        boomFx = Prefab(() => Effect("ExplosionEffect", true));
        giftFx = Prefab(() => Effect("GiftBoxEffect", false));
        Res("Effects/GetEffectRed", () => Effect("GetEffectRed", true));
        boomCollider = Prefab(() =>
        {
            GameObject go = Go("ExplodeCollider");
            go.tag = "Explode";
            go.layer = LayerMask.NameToLayer("Explode");
            Add<SphereCollider>(go).radius = 1.5f;
            go.GetComponent<SphereCollider>().isTrigger = true;
            Add<ExplodeCollider>(go);
            return go;
        });

        Ball(Consts.BallTypes.Middle, 0.4f, 100f);
        Ball(Consts.BallTypes.Large, 0.6f, 150f);
        Ball(Consts.BallTypes.Heavy, 0.4f, 250f);
        Ball(Consts.BallTypes.Polyhedron, 0.4f, 100f);
        Ball(Consts.BallTypes.Explosive, 0.4f, 100f);

        pin = Res("Pins/bowling_pin", () => Pin("bowling_pin", false));
        redPin = Res("Pins/bowling_pin_red", () => Pin("bowling_pin_red", true));
        blockGreen = Res("Gimmicks/BlockDynamic/BlockGreen", () =>
        {
            GameObject go = Solid("BlockGreen", new Vector3(0.4f, 0.4f, 0.4f), "Block", 2f);
            go.tag = "BlockDynamic";
            Add<BlockController>(go);
            return go;
        });
        blockStatic = Res("Gimmicks/BlockStatic", () =>
        {
            GameObject go = Solid("BlockStatic", new Vector3(1f, 0.5f, 0.3f), "BlockStatic", 0f);
            Add<BlockStaticController>(go);
            return go;
        });
        blockStaticAround = Res("Gimmicks/BlockStaticAround", () =>
        {
            GameObject go = Solid("BlockStaticAround", new Vector3(0.3f, 0.5f, 1f), "BlockStaticAround", 0f);
            Add<BlockStaticAroundController>(go);
            return go;
        });
        bumper = Res("Gimmicks/Bumper", () =>
        {
            GameObject go = Solid("Bumper", new Vector3(0.6f, 0.6f, 0.6f), "Bumper", 0f);
            go.tag = "Bumper";
            Go("Bumper Model", go.transform);
            Add<BumperController>(go);
            return go;
        });
        for (int i = 1; i <= 40; i++)
        {
            string name = "figure_" + i.ToString("00");
            Res("Figures/" + name, () => Go(name));
        }

        for (int n = 1; n <= 40; n++)
        {
            int k = n;
            Host.RegisterScene("Stage" + n, () => Stage(k));
        }
        Host.RegisterScene("Round1Stage1", () => Stage(0));
    }

    static GameObject Effect(string name, bool autoDestroy)
    {
        GameObject go = Go(name);
        Add<ParticleSystem>(go);
        if (autoDestroy) Add<AutoDestroyEffect>(go);
        return go;
    }

    // A box standing on its pivot; mass 0 = kinematic.
    static GameObject Solid(string name, Vector3 size, string mat, float mass)
    {
        GameObject go = Go(name);
        BoxCollider b = Add<BoxCollider>(go);
        b.size = size;
        b.center = new Vector3(0, size.y / 2, 0);
        b.material = mats[mat];
        Rigidbody rb = Add<Rigidbody>(go);
        rb.mass = mass > 0 ? mass : 1f;
        rb.drag = 1f;
        rb.isKinematic = mass <= 0;
        return go;
    }

    static GameObject Pin(string name, bool red)
    {
        GameObject go = Solid(name, new Vector3(0.2f, 0.6f, 0.2f), "BowlingPin", 1f);
        go.tag = "Pin";
        if (red) Add<RedBowlingPinController>(go);
        else Add<BowlingPinController>(go);
        return go;
    }

    static void Ball(Consts.BallTypes type, float size, float mass)
    {
        string name = Consts.BallPrefabNames[type];
        Res("Balls/" + name, () =>
        {
            GameObject go = Go(name);
            go.tag = "Ball";
            go.layer = LayerMask.NameToLayer("Ball");
            go.transform.localPosition = new Vector3(0, size / 2, 0);
            go.transform.localScale = Vector3.one * size;
            Add<SphereCollider>(go).material = mats[name];
            Rigidbody rb = Add<Rigidbody>(go);
            rb.mass = mass;
            rb.drag = 0.2f;
            rb.useGravity = false;
            Add<BallController>(go).ballType = type;
            go.GetComponent<BallController>().remainBallSprite = new Sprite("remain_" + name);
            if (type == Consts.BallTypes.Explosive)
            {
                BallExplosive e = Add<BallExplosive>(go);
                e.effectPrefab = boomFx;
                e.explodeColliderPrefab = boomCollider;
            }
            return go;
        });
    }

    // A copy of a Resources prefab placed under parent, as a prefab instance of a real scene.
    static GameObject Put(GameObject prefab, Transform parent, float x, float y, float z)
    {
        GameObject go = (GameObject)Object.Instantiate(prefab);
        go.name = prefab.name;
        go.transform.SetParent(parent, false);
        go.transform.localPosition = new Vector3(x, y, z);
        return go;
    }

    static GameObject Box(string name, Transform parent, Vector3 pos, Vector3 scale, bool trigger)
    {
        GameObject go = Go(name, parent);
        go.transform.localPosition = pos;
        go.transform.localScale = scale;
        Add<BoxCollider>(go).isTrigger = trigger;
        return go;
    }

    static void Bomb(Transform parent, float x, float z)
    {
        GameObject go = Go("Bomb", parent);
        go.tag = "Bomb";
        go.transform.localPosition = new Vector3(x, 0, z);
        SphereCollider s = Add<SphereCollider>(go);
        s.isTrigger = true;
        s.radius = 0.3f;
        s.center = new Vector3(0, 0.3f, 0);
        BombController b = Add<BombController>(go);
        b.effectPrefab = boomFx;
        b.explodeColliderPrefab = boomCollider;
        GameObject chain = Go("ExplodeChain", go.transform);
        chain.tag = "ExplodeChain";
        Add<SphereCollider>(chain).isTrigger = true;
    }

    // n = 1..40 for "Stage"+n, 0 for Round1Stage1 (five balls, no gimmick and 3 columns of pins, so five throws can
    // bring all down).
    // Gimmicks by n % 8: 1 none, 2 bombs with a chain, 3 bumper + static blocks, 4 dynamic blocks + static-around block
    // + polyhedron ball, 5 path mover, 6 tilt gravity, 7 explosive ball, 0 rotating mover with a group and a hard block.
    static void Stage(int n)
    {
        int k = n == 0 ? 1 : n % 8;
        GameObject rootGo = Go("StageRoot");
        Transform root = rootGo.transform;
        StageManager sm = Add<StageManager>(rootGo);
        sm.stageNumber = n > 0 ? n : 1;
        sm.isRound1Stage = n == 0;

        GameObject ground = Box("Ground", root, new Vector3(0, -0.5f, 15), new Vector3(8, 1, 40), false);
        ground.GetComponent<BoxCollider>().material = mats["GroundCommon"];
        Add<GroundController>(ground);
        if (k == 6) Add<GravityController>(ground);

        GameObject triggers = Go("AreaTriggers", root);
        triggers.SetActive(false);
        Add<AreaBottomTrigger>(Box("AreaBottomTrigger", triggers.transform, new Vector3(0, -3, 15), new Vector3(60, 1, 100), true));
        Add<AreaWallTrigger>(Box("AreaWallTrigger Left", triggers.transform, new Vector3(-4.6f, 0, 15.5f), new Vector3(1, 4, 41), true));
        Add<AreaWallTrigger>(Box("AreaWallTrigger Right", triggers.transform, new Vector3(4.6f, 0, 15.5f), new Vector3(1, 4, 41), true));
        Add<AreaWallTrigger>(Box("AreaWallTrigger End", triggers.transform, new Vector3(0, 0, 36), new Vector3(10, 4, 1), true));

        GameObject balls = Go("Balls", root);
        balls.SetActive(false);
        Consts.BallTypes M = Consts.BallTypes.Middle;
        Consts.BallTypes[] rack = n == 0 ? new[] { M, M, M, M, M } : new[] { M, Consts.BallTypes.Large, Consts.BallTypes.Heavy, M, M };
        if (k == 4) rack[2] = Consts.BallTypes.Polyhedron;
        if (k == 7) rack[1] = Consts.BallTypes.Explosive;
        Set(Add<BallManager>(balls), "ballTypes", rack);
        Go("DynamicObjects", root);

        // 9 columns (Round1Stage1: the middle 3) x 6 rows of pins, 0.5 apart across and 0.6 down the lane; three of them red.
        Transform pins = Go("Pins", root).transform;
        List<Vector3> reds = new List<Vector3>();
        for (int r = 0; r < 6; r++)
            for (int c = n == 0 ? 3 : 0; c < (n == 0 ? 6 : 9); c++)
            {
                bool red = (r == 1 && c == 4) || (r == 3 && c == (n * 2) % 9) || (r == 5 && c == (n * 5 + 2) % 9);
                GameObject p = Put(red ? redPin : pin, pins, -2f + 0.5f * c, 0, 8f + 0.6f * r);
                if (red) reds.Add(p.transform.position);
            }

        GameObject gift = Go("GiftBox", root);
        gift.tag = "GiftBox";
        gift.transform.localPosition = new Vector3(3f, 0, 10f);
        CapsuleCollider cap = Add<CapsuleCollider>(gift);
        cap.radius = 0.25f;
        cap.height = 0.5f;
        cap.center = new Vector3(0, 0.25f, 0);
        Rigidbody grb = Add<Rigidbody>(gift);
        grb.mass = 2f;
        grb.drag = 1f;
        Go("giftboxmodel", gift.transform);
        Add<GiftBoxController>(gift).effectPrefab = giftFx;

        if (k == 2)
        {
            Bomb(root, 0, 5f);
            Bomb(root, 1f, 6.5f);
        }
        if (k == 3)
        {
            Put(bumper, root, -0.7f, 0, 4f);
            Put(blockStatic, root, 1.5f, 0, 4f);
            Put(blockStatic, root, 0, 0, 13f);
        }
        if (k == 4)
        {
            Put(blockGreen, root, -0.5f, 0, 5f);
            Put(blockGreen, root, 0.5f, 0, 5f);
            Put(blockStaticAround, root, -3f, 0, 10f);
        }
        if (k == 5)
        {
            GameObject mover = Go("MoverToTargets", root);
            mover.transform.localPosition = new Vector3(-2.5f, 0, 16f);
            Add<MoverToTargets>(mover).movingSpeed = 2f;
            Transform models = Go("Models", mover.transform).transform;
            Put(pin, models, 0, 0, 0);
            Put(blockGreen, models, 0.6f, 0, 0);
            Transform targets = Go("Targets", mover.transform).transform;
            Go("Target", targets).transform.position = new Vector3(2.5f, 0, 16f);
            Go("Target", targets).transform.position = new Vector3(0, 0, 18f);
        }
        if (k == 0)
        {
            GameObject mover = Go("MoverRotation", root);
            mover.transform.localPosition = new Vector3(0, 0, 16f);
            MoverRotation mr = Add<MoverRotation>(mover);
            mr.rotationType = MoverRotation.RotationTypes.MerryGoRound;
            Transform models = Go("Models", mover.transform).transform;
            GameObject group = Go("Group", models);
            Add<GroupController>(group).groupType = GroupController.GroupTypes.OneFlesh;
            Put(pin, group.transform, -1f, 0, 0);
            Put(pin, group.transform, -1.3f, 0, 0.4f);
            Put(pin, group.transform, -0.7f, 0, 0.4f);
            GameObject hard = Put(blockGreen, models, 1f, 0, 0);
            hard.GetComponent<BlockController>().color = BlockController.BlockColor.HARD;
            hard.GetComponent<Rigidbody>().isKinematic = true;
            Put(blockGreen, models, 0, 0, 1.2f);
        }

        Transform cams = Add<CameraManager>(Go("Cameras")).transform;
        Camera stageCam = Cam("Introduction Stage Camera", cams, new Vector3(0, 4, -6), 25);
        Add<IntroductionStageCameraController>(stageCam.gameObject);
        iTweenPath path = Add<iTweenPath>(stageCam.gameObject);
        path.pathName = "StageCameraPath1";
        path.nodes.AddRange(new[] { new Vector3(0, 4, -6), new Vector3(0, 5, 8), new Vector3(0, 6, 20) });
        Add<IntroductionFigureCameraController>(Cam("Introduction Figure Camera", cams, Vector3.zero, 0).gameObject);
        Transform figTargets = Go("Introduction Figure Camera Targets", cams).transform;
        Go("Target", figTargets).transform.position = gift.transform.position;
        foreach (Vector3 p in reds) Go("Target", figTargets).transform.position = p;
        Camera main = Cam("Main Camera", cams, new Vector3(0, 0.7f, -2.09f), 0);
        Add<MainCameraController>(main.gameObject);
        Add<iTweenPath>(main.gameObject).nodes.Add(new Vector3(0, 3, -6));
        Add<HighCameraController>(Cam("High Camera", cams, new Vector3(0, 8, -2), 45).gameObject);
        Cam("FrontObj Camera", cams, Vector3.zero, 0).gameObject.SetActive(false);
    }

    static Camera Cam(string name, Transform parent, Vector3 pos, float pitch)
    {
        GameObject go = Go(name, parent);
        go.transform.position = pos;
        go.transform.rotation = Quaternion.Euler(pitch, 0, 0);
        return Add<Camera>(go);
    }
}
