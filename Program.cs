// The host: builds the scene that a Unity scene would hold, then plays it from typed lines.
using UnityEngine;

var scene = new Scene();
// Reads commands until input ends and prints the scene state after each one. Any FormatException
// from Play, including one from a bad number, prints the usage line instead and the loop goes on.
for (string line; (line = Console.ReadLine()) != null;)
    try { scene.Play(line); Console.WriteLine(scene.State()); }
    catch (FormatException) { Console.WriteLine("lines: Alpha1 | Alpha2 | LeftArrow | RightArrow | drag DX DY S | click | wait S"); }

public class Scene
{
    public const float Frame = 1 / 60f;
    public readonly GameObject camera, turntable;
    public readonly Transform[] points;
    public readonly MoveCameraToPoint mover;
    public readonly StepSystem stepSystem;

    public Scene()
    {
        // Empties the global object list first, so objects of an earlier Scene in the same process
        // stop getting Start and Update.
        PlayerLoop.Clear();
        camera = new GameObject();
        Camera.main = camera.AddComponent<Camera>();
        camera.AddComponent<CameraDrag>();
        points = new[] { Point(0, -10, 0), Point(40, -10, 90), Point(20, 10, -45) };

        var director = new GameObject();
        mover = director.AddComponent<MoveCameraToPoint>();
        // The mover gets only the first two points, while the step system below gets all three.
        mover.positions = points[..2];
        mover.MainCamera = camera;
        mover.Speed = 10;
        stepSystem = director.AddComponent<StepSystem>();
        stepSystem.mcp = mover;
        stepSystem.steps = points.Select((point, i) => new Step { name = "Step" + (i + 1), cameraPosition = point, stepObjects = new GameObject() }).ToArray();
        // Steps start hidden, and State lists only the steps whose objects are active.
        foreach (var step in stepSystem.steps) step.stepObjects.SetActive(false);

        turntable = new GameObject();
        turntable.AddComponent<RotateAround>().speed = 30;
        turntable.AddComponent<OnEnable>();
    }

    static Transform Point(float x, float z, float yaw)
    {
        var point = new GameObject().transform;
        point.position = new Vector3(x, 10, z);
        point.Rotate(30, yaw, 0);
        return point;
    }

    public void Play(string line)
    {
        switch (line.Split(' ', StringSplitOptions.RemoveEmptyEntries))
        {
            // The round-trip check turns away strings that Enum.TryParse accepts but that are not
            // the key's name, such as "1", which parses to Alpha2.
            case [var name] when Enum.TryParse(name, out KeyCode key) && key.ToString() == name:
                Input.Press(key);
                // Input.EndFrame clears pressed keys, so the key counts as pressed for this one
                // frame only.
                Wait(Frame);
                break;
            case ["drag", var dx, var dy, var seconds]:
                var offset = new Vector3(float.Parse(dx), float.Parse(dy), 0);
                float time = float.Parse(seconds);
                Input.SetMouseButton(true);
                // One frame passes with the button down before the mouse moves, so the press is
                // seen at the old position. The mouse position is never reset, so successive drags
                // add up.
                Wait(Frame);
                Input.mousePosition += offset;
                Wait(time);
                Input.SetMouseButton(false);
                break;
            case ["click"]:
                turntable.GetComponent<OnEnable>().ToggleState();
                break;
            case ["wait", var seconds]:
                Wait(float.Parse(seconds));
                break;
            default:
                throw new FormatException();
        }
    }

    public void Wait(float seconds)
    {
        // Rounds to whole frames of 1/60 s. For example, 1 s gives 60 frames, 0.005 s gives none,
        // and a negative time runs nothing.
        for (int i = (int)MathF.Round(seconds / Frame); i > 0; i--) PlayerLoop.Frame(Frame);
    }

    public string State() =>
        $"camera {camera.transform.position} {camera.transform.rotation} step {string.Join(",", stepSystem.steps.Where(s => s.stepObjects.activeSelf).Select(s => s.name))} turntable {turntable.transform.rotation}";
}
