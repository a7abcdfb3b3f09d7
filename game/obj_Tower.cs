/*
 * A tower that holds inside_count units for its side. While the game is not paused, it adds one
 * unit per production interval, up to the cap for its level. SetTarget starts waves of soldiers
 * toward another tower, and each arriving soldier calls Assault there. An enemy arrival removes a
 * unit, a friendly one adds a unit, and reaching zero hands the tower to the attacker. Static
 * counters collect capture and loss totals across all towers until statisticsCount adds them to
 * StatisticWork and resets them.
 */
using System;
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using CB_Managers.MEnum;


public class obj_Tower : MonoBehaviour
{

  /// <summary>
  /// These counters are shared by every tower and grow for the whole match until statisticsCount
  /// flushes them.
  /// </summary>
  static int EnemyTowersCaptured = 0;
  static int TowersLost = 0;
  static int NeutralTowersCaptured = 0;
  static int totalTowers = 0;
  static int EnemySoldiersWon = 0;
     

	
  UISprite sprite;
  GameObject spawn_object;
  GameObject spirit_object;
  UILabel counetr_text;
  public SIDE_TYPE side;
  [HideInInspector]
  int lvl = 1;
  public int inside_count;

  /// <summary>
  /// Alpha 128 matches the 0.5 alpha of no_color.
  /// </summary>
  Color ru_color = new Color32(221, 255, 163, 128);
  Color ua_color = new Color32(255, 238, 0, 128);
  Color no_color = new Color(1,1,1,.5f);

  public bool isProduce = true;
  public bool isProduceAfter = false;

  public bool isAttack = false;
  
  float last_update_time = 0.0f;
  Transform target;
  
    private void OnDisable()
    {
        MusicManager.isSoundChange -= HandleisSoundChange;
    }

  void Awake()
  {
    lvl = 1;
    last_update_time = 0.0f;

    isAttack = false;
    sprite = transform.FindChild("Base_Sprite").GetComponent<UISprite>();
    // Reads side, so the inspector value chooses the starting sprite.
    sprite.spriteName = MapManager.GetTowerSprite(side);
    counetr_text = transform.FindChild("CounterText").GetComponent<UILabel>();
    spawn_object = (GameObject)Resources.Load("Preff/solder", typeof(GameObject));
    spirit_object = (GameObject)Resources.Load("Preff/spirit", typeof(GameObject));
    counetr_text.text = inside_count.ToString();

  }

  void Start () {

        // Each tower gets its own AudioSource; the field is declared further down.
        audio = this.gameObject.AddComponent<AudioSource>();
        audio.loop = false;
        audio.playOnAwake = false;
    audio.volume = current_volume;
        audio.pitch = 1.5f;
    audio.clip = MapManager.attack_sound;

    MusicManager.isSoundChange += HandleisSoundChange;
    
  }

  float current_volume = .5f;
    /// <summary>
    /// Stores the volume so Assault can restore it on the next Play, because FadeStopAudio drives
    /// audio.volume down to 0.
    /// </summary>
    void HandleisSoundChange(bool on)
    {
        if (on)
        {
            current_volume = .5f;
        }
        else
        {
            current_volume = 0.0f;
        }

        if (audio != null) audio.volume = current_volume;
    }

    AudioSource audio;
	
	void Update ()
	{
    if (!GamePlayManager.IsPause())
    {
      // last_update_time starts at 0, so the first unit appears after one full interval of
      // Time.time.
      if (isProduce && Time.time > last_update_time + MapManager.GetTowerProducTime(lvl))
      {
        Production();
      }
    }
	}


  /// <summary>
  /// s is the side of the arriving soldier.
  /// </summary>
  public void Assault(SIDE_TYPE s)
  {
    if (s != side)
    {
      inside_count--;
      // The arriving unit leaves the count of units travelling for its side.
      MapManager.in_out_char[s]--;


      if (side != GamePlayManager.PlayerSide)
      {
        EnemySoldiersWon++;
      }

      // Two spirits appear, one in each side's color, each after its own random delay of up to 0.5
      // seconds.
      StartCoroutine(SpawnSpirit(GetColorFromSide(s)));
      StartCoroutine(SpawnSpirit(GetColorFromSide(side)));


      if (!audio.isPlaying)
      {
        audio.time = UnityEngine.Random.Range(0.0f, 5.0f);
        audio.volume = current_volume;
        audio.Play();
      }


      MapManager.UpdateCharCountInGame();

      // Example: with 1 unit inside, an enemy arrival drops the count to 0 and the tower changes
      // hands. Player losses, player captures of neutral towers and player captures of other
      // towers go to separate counters. Captures between non-player sides are not counted.
      if (inside_count <= 0)
      {
        if (side == GamePlayManager.PlayerSide)
        {
          TowersLost++;
        }
        else if (side == SIDE_TYPE.ST_NO && s == GamePlayManager.PlayerSide)
        {
          NeutralTowersCaptured++;
        }
        else if (side != GamePlayManager.PlayerSide && s == GamePlayManager.PlayerSide)
        {
          EnemyTowersCaptured++;
        }
        
        side = s;
        Capture();
        StartCoroutine(FadeStopAudio());
     
      }

      

    }
    else
    {
      // A friendly arrival reinforces the tower but still leaves the travelling count.
      inside_count++;
      MapManager.in_out_char[s]--;
    }

    // Runs after every arrival, friendly or hostile, so isAttack clears and the sound fades once
    // GetAtackedMe(this) returns 1 or less.
    if (MapManager.GetAtackedMe(this) <= 1)
    {
      StopAttack();
      StartCoroutine(FadeStopAudio());
    }

    counetr_text.text = inside_count.ToString();
  }

  private Color GetColorFromSide(SIDE_TYPE s)
  {
    // Any value outside the three declared sides falls back to the neutral color.
    if (s == SIDE_TYPE.ST_NO) return (no_color);
    else if (s == SIDE_TYPE.ST_RU) return (ru_color);
    else if (s == SIDE_TYPE.ST_UA) return (ua_color);
    else return no_color;
  }

  void StopAttack()
  {

    isAttack = false;
  }

  void Capture()
  {
    // A tower that started with isProduce false begins producing after a capture only if
    // isProduceAfter is set.
    if (isProduceAfter)
    {
      isProduce = true;
    }
    StopAttack();
    sprite.spriteName = MapManager.GetTowerSprite(side);
    MapManager.CheckEnd();
  }

  void Production()
  {
    last_update_time = Time.time;
    // The timer resets even at the cap, so the next attempt waits a full interval.
    if (inside_count < MapManager.GetTowerMaxCount(lvl))
    {
      inside_count++;
      counetr_text.text = inside_count.ToString();
      MapManager.UpdateCharCountInGame();
    }
  }

  void LevelUp()
  {
    // The cost is paid from the units inside. For example, cost 10 with 15 inside leaves 5 at
    // level 2.
    if (lvl < MapManager.MAX_TOWER_LVL && inside_count >= MapManager.GetTowerLvlUPCost(lvl))
    {
      inside_count -= MapManager.GetTowerLvlUPCost(lvl);
      lvl++;
    }
  }

  void OnClick()
  {
    GamePlayManager.TowerClick(this);
  }

  public void SetAttack()
  {
    isAttack = true;
  }

  public void SetTarget(Transform trg)
  {
    target = trg;
    // trg must carry obj_Tower. Each call starts another SpawnSoldier coroutine, so repeated calls
    // run waves in parallel.
    trg.GetComponent<obj_Tower>().SetAttack();
    StartCoroutine(SpawnSoldier());
  }

  IEnumerator SpawnSpirit(Color color)
  {
    float wait_time = UnityEngine.Random.Range(0.0f, 0.5f);
    yield return new WaitForSeconds(wait_time);
    GameObject obj = (GameObject)Instantiate(spirit_object,transform.position, transform.rotation);
    obj.transform.parent = transform;
    obj.transform.localScale = new Vector3(19 ,30 ,1);
    obj.GetComponent<obj_Spirit>().Init(color);
  }

  /// <summary>
  /// Example with 25 inside: waves send 9, 9 and then 6 soldiers and stop with 1 left. Each wave
  /// waits SPAWN_TIME before the next. Within a wave, the curve radius drops by 50 per soldier,
  /// starting at MOVE_RADIUS.
  /// </summary>
  IEnumerator SpawnSoldier()
  {
    while (true)
    {
      float radius = MapManager.MOVE_RADIUS;
      int count = GetCount(inside_count);
      for (int i = 0; i < count; i++)
      {
        GameObject obj = (GameObject)Instantiate(spawn_object, transform.position, transform.rotation);
        obj.transform.parent = transform.parent;
        int koef = 32;
        // The x scale is mirrored when the target lies to the right.
        if (target.localPosition.x > transform.localPosition.x)
        {
          koef = -32;
        }
        obj.transform.localScale = new Vector3(koef, 32, 1);

        obj.transform.GetComponent<test_Solder>().Init(side, target, radius, MapManager.GetSolderSpeed(i));
        MapManager.solder_list.Add(obj.transform.GetComponent<test_Solder>());
        radius -= 50;
        inside_count--;
        // Counts the soldier as travelling until Assault removes it on arrival.
        MapManager.in_out_char[side]++;
        
      }
      
      counetr_text.text = inside_count.ToString();
    
      if (inside_count <= 1)
      {
        Debug.Log("END SPAWN");
        break;
      }
     
      yield return new WaitForSeconds(MapManager.SPAWN_TIME);
    }
   
  }

  int GetCount(int curent)
  {
    // At most 9 per wave; otherwise one unit stays behind. For example, 5 gives 4 and 1 gives 0.
    if (curent > 9)
    {
      return 9;
    }
    return curent - 1;
  }

  /// <summary>
  /// Lowers the volume by 0.5 per second, so a fade from 0.5 takes about one second. Two fades
  /// running together, as after a capture, finish sooner.
  /// </summary>
  IEnumerator FadeStopAudio()
  {
    while (true)
    {
      if (audio.volume > 0)
      {
        audio.volume -= Time.deltaTime * 0.5f;
      }
      else
      {
        audio.Stop();
        break;
      }
      yield return null;
    }
  }

  public static void statisticsCount()
  {
    StatisticWork.EnemyTowersCaptured += EnemyTowersCaptured;
    StatisticWork.TowersLost += TowersLost;
    StatisticWork.EnemySoldiersDefeated += EnemySoldiersWon;
    StatisticWork.NeutralTowersCaptured += NeutralTowersCaptured;
    // The total is the sum of enemy and neutral captures.
    StatisticWork.TotalTowersCaptured += EnemyTowersCaptured + NeutralTowersCaptured;
    NeutralTowersCaptured = 0;
    EnemyTowersCaptured = 0;
    TowersLost = 0;
    EnemySoldiersWon = 0;
    totalTowers = 0;
  }
}
