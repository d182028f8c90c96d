/*
 * Computer-controlled chicken that decides, at intervals set by GameController, whether to
 * advance, retreat or hold. It treats each leg as two halves split at the midpoint. Each decision
 * steps its own and every car's collision rectangle forward in 0.1 s ticks to find the earliest
 * predicted hit, then compares that time with how long it would take to reach the end of the
 * current half or to retreat to its start.
 */
using ChickenRoad;
using ChickenRoad.Const;
using ChickenRoad.Utils;
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class ChickenMoverBot : ChickenMover
{
    float _controlDelay;
    internal class ColInfo
    {
        public float t1;
        public float t2;
        public float tc1;
        public float tc2;
        public Rect rect;
        public string name;
    }

    /// <summary>
    /// One entry per half leg and direction, tagged with a road number; the constructor fills all
    /// eight.
    /// </summary>
    internal class AreaInfo
    {
        public Direction dir;
        public float posMin;
        public float posMax;
        public int roadID;
    }

    List<AreaInfo> _botData;

    public ChickenMoverBot()
    {
        _botData = new List<AreaInfo>
        {
            new AreaInfo { dir = Direction.Positive, posMin = -11.4f, posMax = -5.2f, roadID = 2 },
            new AreaInfo { dir = Direction.Positive, posMin = -5.2f, posMax = 0, roadID = 3 },

            new AreaInfo { dir = Direction.Positive, posMin = 0, posMax = 5.2f, roadID = 1 },
            new AreaInfo { dir = Direction.Positive, posMin = 5.2f, posMax = 11.4f, roadID = 0 },

            new AreaInfo { dir = Direction.Negative, posMin = 5.2f, posMax = 11.4f, roadID = 0 },
            new AreaInfo { dir = Direction.Negative, posMin = 0, posMax = 5.2f, roadID = 1 },

            new AreaInfo { dir = Direction.Negative, posMin = -5.2f, posMax = 0, roadID = 3 },
            new AreaInfo { dir = Direction.Negative, posMin = -11.4f, posMax = -5.2f, roadID = 2 },
        };
    }

    public override void OnInit()
    {
      Speed = Settings.Instance.BotSpeed;
      _controlDelay = GameController.Instance.GetBotControlDelay();
      // Starts each bot's animation at a random point of its cycle.
      GetComponentInChildren<Animator>().ForceStateNormalizedTime(UnityEngine.Random.Range(0f, 1f));
    }

    public override void OnControl()
    {
        // The first half of a leg runs from posFrom to the midpoint and the second from the
        // midpoint to posTo. On the 0 to 11.4 leg at x = 3 (PathPosition about 0.26), the start is
        // 0 and the end 5.7; at x = 8 they are 5.7 and 11.4.
        var roadEnd = (PathPosition > 0.5f ? CurrPath.posTo : (CurrPath.posTo + CurrPath.posFrom) / 2);
        var roadStart = (PathPosition <= 0.5f ? CurrPath.posFrom : (CurrPath.posTo + CurrPath.posFrom) / 2);


        // Stops a retreating bot near its lane start so it waits there rather than backing further.
        if (Direction == Direction.Negative &&
            Math.Abs(roadStart - transform.position.x) < 0.5f)
        {
            Stop();
        }

        // The retreat stop above runs every frame, but the move decision below runs only when this
        // countdown expires, after which it is refilled.
        _controlDelay -= Time.deltaTime;
        if (_controlDelay > 0)
            return;
        _controlDelay = GameController.Instance.GetBotControlDelay();

        var timeToEnd = Math.Abs((roadEnd - transform.position.x) / Speed);
        var timeToStart = Math.Abs((roadStart - transform.position.x) / Speed);
        float timeToCollision = float.MaxValue;
        foreach(var c in GameController.Instance.Cars)
        {
            float ttc;
            if (IsCollide(c, timeToEnd, out ttc) && ttc < timeToCollision)
                timeToCollision = ttc;
        }

        // No hit is predicted before the end of the half can be reached, so the bot goes for it.
        if (timeToCollision > timeToEnd)
        {
            MoveForward();
            return;
        }


        // A hit is predicted, but it comes later than a full retreat and later than the next
        // decision, so the bot keeps advancing and decides again next time.
        if (timeToCollision > timeToStart && timeToCollision > _controlDelay)
        {
            MoveForward();
            return;
        }

        MoveBack();
    }

    bool IsCollide(CarMover car, float checkTime, out float timeToCollide)
    {
        var myRect = CollisionRect;
        var carRect = car.CollisionRect;
        // The bot is assumed to advance along its leg direction at its own Speed, and each car to
        // keep its Speed with its world z increasing. The first 0.1 s tick at which the rectangles
        // overlap is returned as the collision time.
        for (float t = 0.1f; t <= checkTime; t += 0.1f)
        {
            myRect.position += new Vector2(0, 0.1f * Speed * (int)CurrPath.dir );
            carRect.position -= new Vector2(0.1f * car.Speed, 0);

            if (myRect.Overlaps(carRect))
            {
                timeToCollide = t;
                return true;
            }
        }
        timeToCollide = 0;
        return false;
    }

    public Rect CollisionRect
    {
        get
        {
            var col = gameObject.GetComponent<BoxCollider>();
            var points = new[]
            {
                       transform.TransformPoint(col.center.x + col.size.x / 2, col.center.y, col.center.z + col.size.z / 2),
                       transform.TransformPoint(col.center.x + col.size.x / 2, col.center.y, col.center.z - col.size.z / 2),
                       transform.TransformPoint(col.center.x - col.size.x / 2, col.center.y, col.center.z + col.size.z / 2),
                       transform.TransformPoint(col.center.x - col.size.x / 2, col.center.y, col.center.z - col.size.z / 2)
            };
            // The rectangle's x axis is the negated world z and its y axis the world x, built from
            // the four world-space corners of the root BoxCollider at its centre height.
            return Rect.MinMaxRect(
                points.Min(p => -p.z),
                points.Min(p => p.x),
                points.Max(p => -p.z),
                points.Max(p => p.x));
        }
    }

    bool IsCarNear(GameObject car)
    {
        var rect = GetCollisionRect(car);
        // Tests whether the bot's world z lies inside the car's z extent.
        return transform.position.z > rect.xMin && transform.position.z < rect.xMax;
    }

    Rect GetCollisionRect(GameObject obj)
    {
        var col = obj.GetComponent<BoxCollider>();
        // This rectangle uses world z unnegated on x and world x on y, taken from position and
        // collider centre without rotation or scale.
        return new Rect(obj.transform.position.z + col.center.z - col.size.z / 2,
                        obj.transform.position.x + col.center.x - col.size.x / 2,
                        col.size.z, col.size.x);
    }
}
