using UnityEngine;

/// <summary>
/// Exits and gates that move the player elsewhere behind the curtain, and the platforms and props of
/// the levels.
/// </summary>
public static partial class Scenes
{
    private static GameObject Place(string name, Vector3 position, bool trigger)
    {
        GameObject go = Make(name);
        go.transform.position = position;
        go.AddComponent<BoxCollider2D>().isTrigger = trigger;
        return go;
    }

    private static Transform Point(string name, Vector3 position)
    {
        Transform point = Make(name).transform;
        point.position = position;
        return point;
    }

    /// <summary>A pipe the player walks into (horizontal) or any contact sends on (vertical); the
    /// player comes out at exit.</summary>
    public static SendNextPos BuildPipe(Vector3 position, Vector3 exit, bool horizontal)
    {
        SendNextPos pipe = Place("Pipe", position, false).AddComponent<SendNextPos>();
        pipe.isHorizontal = horizontal;
        pipe.playerTrans = Point("PipeExit", exit);
        pipe.targetRootTransform = pipe.playerTrans;
        return pipe;
    }

    /// <summary>A trigger that sends the player to exit on touch.</summary>
    public static TransferNextPos BuildTransfer(Vector3 position, Vector3 exit)
    {
        TransferNextPos transfer = Place("Transfer", position, true).AddComponent<TransferNextPos>();
        transfer.PlayerTransform = Point("TransferExit", exit);
        return transfer;
    }

    /// <summary>A gate used with the shoot button while inside; it sends the player to exit.</summary>
    public static DeliveryNextPos BuildGate(Vector3 position, Vector3 exit)
    {
        DeliveryNextPos gate = Place("Gate", position, true).AddComponent<DeliveryNextPos>();
        gate.PlayerTransform = Point("GateExit", exit);
        gate.TransferGateSprite = Blank("TransferGate");
        gate.ShootSprite = Blank("ShootButton");
        return gate;
    }

    /// <summary>A block the player pushes along the ground; it falls once its first second is over.</summary>
    public static PushBrick BuildPushBrick(Vector3 position)
    {
        GameObject go = Place("PushBrick", position, false);
        go.AddComponent<Rigidbody2D>();
        return go.AddComponent<PushBrick>();
    }

    /// <summary>A platform that falls away a second after the player stands on it.</summary>
    public static DangerBrick BuildDangerBrick(Vector3 position)
    {
        return Place("DangerBrick", position, false).AddComponent<DangerBrick>();
    }

    /// <summary>A lift: its board rises from start; leaving the plate's area puts it back at start.</summary>
    public static LiftPlateManager BuildLift(Vector3 start, Vector3 plate, float speed)
    {
        LiftPlateManager lift = Place("LiftPlate", plate, true).AddComponent<LiftPlateManager>();
        lift.startTransform = Point("LiftStart", start);
        GameObject board = Place("LiftBoard", start, false);
        board.tag = Tags.LiftBoard;
        board.layer = 15;
        board.AddComponent<BoardMove>().speed = speed;
        return lift;
    }

    /// <summary>Platforms turning round the centre.</summary>
    public static CircularMovingObjects BuildCircle(Vector3 centre, int count, float radius, float period)
    {
        GameObject go = Make("CircularMovingObjects");
        go.transform.position = centre;
        CircularMovingObjects circle = go.AddComponent<CircularMovingObjects>();
        for (int i = 0; i < count; i++) circle.ObjectList.Add(Make("Platform" + i, go.transform).transform);
        circle.Radious = radius;
        circle.Frequency = period;
        return circle;
    }

    /// <summary>A platform that sets off along its path (from its place to end) once the player touches it.</summary>
    public static OneWayTrip BuildOneWayPlatform(Vector3 position, Vector3 end, float speed)
    {
        GameObject go = Place("OneWayPlatform", position, true);
        PatrolBehaviour patrol = go.AddComponent<PatrolBehaviour>();
        patrol.pathPoints = new[] { Point("TripStart", position), Point("TripEnd", end) };
        patrol.speed = speed;
        return go.AddComponent<OneWayTrip>();
    }

    public static DemoPirateShip BuildPirateShip(Vector3 position)
    {
        GameObject go = Make("PirateShipRoot");
        DemoPirateShip demo = go.AddComponent<DemoPirateShip>();
        demo.PirateShip = Make("PirateShip", go.transform);
        demo.PirateShip.transform.position = position;
        demo.NoiseScale = 40f;
        return demo;
    }

    public static InTheSand BuildSand(Vector3 position)
    {
        return Place("Sand", position, true).AddComponent<InTheSand>();
    }
}
