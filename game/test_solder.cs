/*
 * Moves one soldier from its spawn point to a target tower along a curve. Init records the start,
 * the target position, the travel time and a sideways bend. Each frame, Move advances along the
 * line and adds a sine-shaped offset that peaks halfway. It also sets draw depth from y and fades
 * the sprite near the target. When the time runs out, the soldier assaults the tower, removes
 * itself from MapManager.solder_list and is destroyed.
 */
using UnityEngine;
using System.Collections.Generic;
using CB_Managers.MEnum;

public class test_Solder : MonoBehaviour
{

  enum S_State
  {
    S_START,
    S_RUN,
    S_STRIKE,
    S_FINISH,

  }

  Vector3 direction = new Vector3();
  UISprite sprite;
  Vector3 startP;
  Vector3 endP;
  float progres;
  float distance;
  float curent_distance;
  float speed;
  float startspeed;
  float upspeed;
  public bool isStarted;
  public SIDE_TYPE side;
  float timeStamp;
  float moveTimeOne = 30.0f;
  float moveTimeRound = 10.0f;
  float radius;
  public obj_Tower target_towet;
  Vector3 bending = Vector3.zero;

  public void Init(SIDE_TYPE sd, Transform dir, float r, float s)
  {
    radius = r;
    side = sd;
    speed = s;
    startspeed = s;
    // Example: s = 1.15 gives upspeed 0.3.
    upspeed = (speed - 1) * 2;
    
    sprite = transform.GetComponent<UISprite>();
    startP = transform.localPosition;
    direction = dir.localPosition;
    target_towet = dir.GetComponent<obj_Tower>();
    distance = Vector3.Distance(transform.localPosition, direction);
    // Travel time is 0.05 per unit of distance, so 400 units gives 20 seconds, then multiplied by
    // speed. A larger speed therefore means a slower trip.
    moveTimeOne = 0.05f * distance;
    Vector3 dirNormal = (direction - startP).normalized * 100;

    // Rotates the direction (length 100) by 90 degrees, scales it to length radius, then halves
    // it. Radius 200 bends the path up to 100 units sideways at the midpoint.
    bending = new Vector3(-dirNormal.y * radius / 100, dirNormal.x * radius / 100, 0) / 2;
    timeStamp = Time.time;

    if (side == SIDE_TYPE.ST_UA)
    {

      sprite.depth = (int)Mathf.Abs(transform.localPosition.y);
      sprite.spriteName = "UA_man_1";
    }
    else if (side == SIDE_TYPE.ST_RU)
    {
      sprite.depth = (int)(-transform.localPosition.y);
      sprite.spriteName = "RU_man_1";
    }
    Move();
  }

  void Update()
  {
    Move();
  }


  void Move()
  {
    // Uses the current speed, which Move keeps changing, so the end time shifts during the trip.
    if (Time.time < timeStamp + (moveTimeOne * speed))
    {
      float distance_to_target = Vector3.Distance(transform.localPosition, direction);
      // Gives 100 at the start and 0 at the target.
      float percent_distance = ((100 / distance) * distance_to_target);

      if (distance_to_target < 50.0f)
      {
        sprite.color = Color.Lerp(sprite.color, new Color(1.0f, 1.0f, 1.0f, 0.0f), Time.deltaTime * 1.0f);
      }

      if (startspeed > 1.0f)
      {
        // With startspeed 1.15, speed goes from 1.225 at the start to 0.925 at the target.
        // move_time shrinks as the soldier closes in, so progress speeds up.
        speed = (startspeed - upspeed) + ((upspeed / 100) * (percent_distance + 25));
      }

      float move_time = moveTimeOne * speed;

      Vector3 bul = Vector3.Lerp(startP, direction, (Time.time - timeStamp) / move_time);
      // Clamping keeps the sine within half a period, and Lerp also clamps, so the position never
      // overshoots the target.
      bul.x += bending.x * Mathf.Sin(Mathf.Clamp01((Time.time - timeStamp) / move_time) * Mathf.PI);
      bul.y += bending.y * Mathf.Sin(Mathf.Clamp01((Time.time - timeStamp) / move_time) * Mathf.PI);


      transform.localPosition = bul;
      // Depth is negated y, with 2000 added for UA, so UA soldiers draw above RU ones. A result of
      // 0 is replaced with -1.
      int z_value = (int)(transform.localPosition.y * -1);
      if (side == SIDE_TYPE.ST_UA)
      {
        z_value += 2000;
        sprite.spriteName = "UA_man_1";
      }
      else if (side == SIDE_TYPE.ST_RU)
      {
        sprite.spriteName = "RU_man_1";
      }
      
      if (z_value != 0)
      {
        sprite.depth = z_value;
      }
      else
      {
        sprite.depth = -1;
      }
    }
    else
    {
      // Arrival is resolved by the target tower before this soldier leaves the shared list and is
      // destroyed.
      target_towet.Assault(side);
      if (MapManager.solder_list.Contains(this))
      {
        MapManager.solder_list.Remove(this);
      }
      Destroy(transform.gameObject);
    }
  }

}
