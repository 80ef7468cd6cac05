// The start: does Unity's part, as the README says.
using System;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;

public static class Game
{
    /// <summary>
    /// A sixteenth of a second is exact in float, so Play's loop counts frames exactly: Play(1)
    /// runs 16 frames, Play(0.5f) runs 8 and Play(frame) runs 1.
    /// </summary>
    const float frame = 1 / 16f;
    static GameObject player, ground, robot, dead_zone, zip_line;
    static Rigidbody body;
    static Animator animator;
    static PlayerMotion motion;

    /// <summary>
    /// Each new GameObject joins Engine.objects and so takes part in every frame; the position
    /// given is a world position, and the parent is only a link.
    /// </summary>
    static GameObject Make(float x, float y, float z, Transform parent = null) => new() { transform = { parent = parent, position = new(x, y, z) } };

    static void Load(int scene)
    {
        // Clears objects and routines, so the title scene's controller stops running in scene 1.
        Engine.Reset();
        if (scene == 0)
        {
            Make(0, 0, 0).AddComponent<NextSceneController>();
            return;
        }
        (player = Make(0, 1, 0)).tag = "Player";
        (body, animator, _) = (player.AddComponent<Rigidbody>(), player.AddComponent<Animator>(), player.AddComponent<Collider>());
        // The settings go into PlayerMotion's non-public field motion by reflection before any
        // frame runs, so Engine.Frame never calls the component without them; if that field were
        // absent, the call would throw.
        typeof(PlayerMotion).GetField("motion", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(motion = player.AddComponent<PlayerMotion>(),
            new PlayerMotion.MotionVariables { moving_speed = 4, rotation_speed = 90, jump_force = 6, factor_flying_reduction = 0.5f, factor_doublejumping_reduction = 0.5f });
        // This is the player's first child, and Show reads its Z rotation as the tilt through
        // GetChild(0).
        Make(0, 1, 0, player.transform);
        ground = Make(0, 0, 0);
        (robot = Make(10, 0, 0)).AddComponent<Rigidbody>();
        robot.AddComponent<RobotMover>();
        var zone = (dead_zone = Make(0, -10, 0)).AddComponent<DeadZone>();
        (zone.restarting_point_obj, zone.offset) = (Make(0, 2, 6), Vector3.UnitY);
        Make(0, 0, 10, ground.transform);
        var zip = (zip_line = Make(0, 3, 6, ground.transform)).AddComponent<ZipLine>();
        (zip.speed, zip.curve, zip.inclination_z) = (25, new(new(0, 0), new(1, 1)), new(new(0, 0), new(0.5f, 1), new(1, 1)));
    }

    /// <summary>
    /// Engine.Frame clears pressed after the first frame, so GetKeyDown sees the keys once, while
    /// held keeps GetKey true until the end.
    /// </summary>
    static void Play(float seconds, params KeyCode[] keys)
    {
        Input.pressed.UnionWith(keys);
        Input.held.UnionWith(keys);
        for (float time = 0; time < seconds; time += frame)
        {
            Engine.Frame(frame);
        }
        Input.held.Clear();
    }

    /// <summary>
    /// The stub delivers this to each MonoBehaviour on touched that has a non-public
    /// OnCollisionEnter, with a single contact at point.
    /// </summary>
    static void Touch(GameObject touched, GameObject other, Vector3 point) => touched.SendMessage("OnCollisionEnter", new Collision(other, point));

    static string Place(Transform t) => $"{t.position:F2} facing {t.rotation.eulerAngles:F0}";

    static void Show(string step) => Console.WriteLine($"{step,-21}{Place(player.transform)} velocity {body.velocity.Y} Running {animator.GetBool("Running")} Jump {animator.GetBool("Jump")}"
        + $" blocked {motion.block_move} kinematic {body.isKinematic} tilt {player.transform.GetChild(0).localRotation.eulerAngles.Z:F0}; robot {Place(robot.transform)}");

    public static void Main()
    {
        Load(0);
        Play(0.5f);
        Console.WriteLine($"title, 0.5 s with no key: scene asked for: {SceneManager.requested_scene?.ToString() ?? "none"}");
        Play(frame, KeyCode.Space);
        Console.WriteLine($"title, a key: scene asked for: {SceneManager.requested_scene}");
        if (SceneManager.requested_scene != 1)
        {
            return;
        }
        Load(1);
        foreach (var key in new[] { KeyCode.W, KeyCode.D, KeyCode.W, KeyCode.A, KeyCode.S })
        {
            Play(1, key);
            Show($"{key} held 1 s");
        }
        // The first contact is at the player's own height and the second one unit below; the tests
        // expect no jump after the first and a jump after the second.
        Touch(player, ground, player.transform.position);
        Play(frame, KeyCode.Space);
        Show("side contact, Space");
        Touch(player, ground, player.transform.position - Vector3.UnitY);
        foreach (var step in new[] { "landed, Space", "Space in air", "Space again" })
        {
            Play(frame, KeyCode.Space);
            Show(step);
        }
        zip_line.SendMessage("OnTriggerEnter", robot.AddComponent<Collider>());
        Touch(dead_zone, player, player.transform.position = new(4, -10, 4));
        Show("dead zone");
        zip_line.SendMessage("OnTriggerEnter", player.GetComponent<Collider>());
        // Show runs before each Play, so the labels give the time already spent, and the last half
        // second shows up in the next Show.
        for (int i = 0; i < 3; i++, Play(0.5f, KeyCode.W))
        {
            Show($"zip line {i * 0.5} s, W");
        }
        dead_zone.GetComponent<DeadZone>().restarting_point_obj = null;
        Touch(dead_zone, player, player.transform.position);
        Show("walk, fall, no point");
        Play(frame, KeyCode.Escape);
        Console.WriteLine($"Escape: quit asked for: {Application.quit_requested}");
    }
}
