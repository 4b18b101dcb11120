using System.Collections.Generic;
using UnityEngine;
using SmoothMoves;

/// <summary>
/// Spawns up to maxMicrobeCount microbes one at a time on random Bezier paths and raises
/// OnMicrobeControllerComplete once every spawned microbe has been destroyed.
/// </summary>
public class HillsKing_MicrobeController : MonoBehaviour
{
  public HillsKing_MicrobeController.actionMicrobeController OnMicrobeControllerComplete;
  public HillsKing_General script_HillsKing_General;
  public ObjectPoolControllerList script_MicrobeObjectPoolControllerList;
  public ObjectPoolControllerList script_ExplosionObjectPoolControllerList;
  public List<BezierCurve> list_BezierCurvePath;
  public List<ExplosionToMcrobeStruct> list_ExplosionStruct;
  private List<HillsKing_Microbe> list_Microbe = new List<HillsKing_Microbe>();
  private int microbeGenerationCount;
  private int maxMicrobeCount = 25;

  /// <summary>
  /// True when another live microbe on the same path already stops within 50 units of posX, so stop
  /// points on one path stay spread apart.
  /// </summary>
  private bool CheckPosition(BezierCurve bezierPath, float posX)
  {
    float num1 = 50f;
    for (int index = 0; index < this.list_Microbe.Count; ++index)
    {
      if ((Object) this.list_Microbe[index].SelfBezierCurve == (Object) bezierPath && (double) Mathf.Abs(posX - this.list_Microbe[index].StopPositionX) < ((double) num1))
        return true;
    }
    return false;
  }

  /// <summary>
  /// Picks a random stop X within one teeth-skin width either side of the teeth centre; retries
  /// while it clashes with another microbe on the same path.
  /// </summary>
  private float GetEndPositionX(BezierCurve bezierPath)
  {
    bool flag = false;
    int num1 = 0;
    int num2 = 10000;
    float num3 = 0.0f;
    float x1 = this.script_HillsKing_General.script_Teeth_General.transform.position.x - this.script_HillsKing_General.script_Teeth_General.script_Teeth_Skin.selfAnim.mRenderer.bounds.size.x;
    float x2 = this.script_HillsKing_General.script_Teeth_General.transform.position.x + this.script_HillsKing_General.script_Teeth_General.script_Teeth_Skin.selfAnim.mRenderer.bounds.size.x;
    do
    {
      flag = false;
      num3 = UnityEngine.Random.Range(x1, x2);
      flag = this.CheckPosition(bezierPath, num3);
      // Watchdog: after 10001 tries the last random value is kept even if it clashes, so a crowded
      // path cannot hang the frame.
      if (num1 > num2)
      {
        UnityEngine.Debug.Log((object) ("!!! watchdog_counter !!! = " + (object) this.list_Microbe.Count));
        break;
      }
      ++num1;
    }
    while (flag);
    return num3;
  }

  /// <summary>
  /// Runs when a microbe is destroyed: it stops being watched for touches, leaves the live list and
  /// is replaced by a random explosion at its body bone.
  /// </summary>
  private void OnMicrobeDestry(HillsKing_Microbe self)
  {
    this.script_HillsKing_General.script_TouchableObjectController.RemoveWatchObject(self.gameObject);
    this.list_Microbe.Remove(self);
    // Completion needs both conditions: all microbes spawned and none left alive, so kills made
    // before spawning ends never finish the game early.
    if (this.microbeGenerationCount >= this.maxMicrobeCount && this.list_Microbe.Count == 0)
      this.OnMicrobeControllerComplete();
    GameObject rndMicrobeExplosion = this.GetRndMicrobeExplosion(self);
    AnimationBone bone = SmoothMoviesController.GetBone(self.selfAnim, "Body");
    Vector3 position = self.transform.position;
    rndMicrobeExplosion.transform.position = new Vector3(bone.boneTransform.position.x, bone.boneTransform.position.y, position.z);
    // Multiplies the explosion's start scale by the microbe's scale, so a small, far microbe gives
    // a small burst.
    rndMicrobeExplosion.transform.localScale = rndMicrobeExplosion.transform.localScale * self.transform.localScale.x;
    AudioController.Instance.PlaySoundEffect(SOUND_TYPE.MICROB);
  }

  /// <summary>
  /// Spawns one microbe and schedules the next; the counter rises first so the spawn limit also
  /// covers this microbe.
  /// </summary>
  private void GenerateMicrobe()
  {
    ++this.microbeGenerationCount;
    HillsKing_Microbe hillsKingMicrobe = (HillsKing_Microbe) this.script_MicrobeObjectPoolControllerList.getObject();
    hillsKingMicrobe.SelfBezierCurve = this.list_BezierCurvePath[UnityEngine.Random.Range(0, this.list_BezierCurvePath.Count)];
    hillsKingMicrobe.SelfDirectionType = (HillsKing_Microbe.DIRECTION_TYPE) UnityEngine.Random.Range(0, 2);
    hillsKingMicrobe.StopPositionX = this.GetEndPositionX(hillsKingMicrobe.SelfBezierCurve);
    // Deeper paths (larger local z) move slower. Example: z = -3 gives 0.1 - 2/100 = 0.08.
    hillsKingMicrobe.SelfSpeed = 0.1f - (5f + hillsKingMicrobe.SelfBezierCurve.transform.localPosition.z) / 100f;
    // Deeper paths also draw smaller. Example: z = -3 gives 0.5 - 2/50 = 0.46.
    hillsKingMicrobe.transform.localScale = Vector3.one * (0.5f - (5f + hillsKingMicrobe.SelfBezierCurve.transform.localPosition.z) / 50f);
    hillsKingMicrobe.transform.parent = this.transform;
    hillsKingMicrobe.OnMicrobeDestry = new HillsKing_Microbe.actionOnMicrobeDestry(this.OnMicrobeDestry);
    this.script_HillsKing_General.script_TouchableObjectController.AddWatchObject(hillsKingMicrobe.gameObject, (MonoBehaviour) hillsKingMicrobe, false);
    hillsKingMicrobe.Move();
    this.list_Microbe.Add(hillsKingMicrobe);
    this.GenerationMicrobeTimer();
  }

  /// <summary>
  /// Schedules the next spawn after 0.75 to 1.25 seconds; stops once maxMicrobeCount have been
  /// spawned.
  /// </summary>
  public void GenerationMicrobeTimer()
  {
    if (this.microbeGenerationCount >= this.maxMicrobeCount)
      return;
    this.Invoke("GenerateMicrobe", UnityEngine.Random.Range(0.75f, 1.25f));
  }

  private GameObject GetRndMicrobeExplosion(HillsKing_Microbe microbeScript)
  {
    GameObject gameObject = (GameObject) null;
    // When several entries match the microbe name, the last match wins.
    using (List<ExplosionToMcrobeStruct>.Enumerator enumerator = this.list_ExplosionStruct.GetEnumerator())
    {
      while (enumerator.MoveNext())
      {
        ExplosionToMcrobeStruct current = enumerator.Current;
        if (microbeScript.gameObject.name.Contains(current.prefabMicrobe.gameObject.name))
          gameObject = current.list_Explosion[UnityEngine.Random.Range(0, current.list_Explosion.Count)].gameObject;
      }
    }
    // Stays -1 when no pool prefab equals the chosen explosion.
    int objPoolIndex = -1;
    for (int index = 0; index < this.script_ExplosionObjectPoolControllerList.prefabObjectList.Count; ++index)
    {
      if ((Object) this.script_ExplosionObjectPoolControllerList.prefabObjectList[index].gameObject == (Object) gameObject)
      {
        objPoolIndex = index;
        break;
      }
    }
    LANVODOR_ExplosionController objectPool = (LANVODOR_ExplosionController) this.script_ExplosionObjectPoolControllerList.getObject(objPoolIndex);
    objectPool.transform.parent = this.script_ExplosionObjectPoolControllerList.transform;
    Vector3 localScale = Vector3.one * objectPool.startScale;
    objectPool.transform.localScale = localScale;
    return objectPool.gameObject;
  }

  /// <summary>
  /// Adds every explosion prefab from list_ExplosionStruct to the explosion pool once, skipping
  /// ones already there, so the lookup in GetRndMicrobeExplosion can find them.
  /// </summary>
  private void InitExplosionPool()
  {
    for (int index1 = 0; index1 < this.list_ExplosionStruct.Count; ++index1)
    {
      for (int index2 = 0; index2 < this.list_ExplosionStruct[index1].list_Explosion.Count; ++index2)
      {
        bool flag = true;
        using (List<ObjectPoolItemList>.Enumerator enumerator = this.script_ExplosionObjectPoolControllerList.prefabObjectList.GetEnumerator())
        {
          while (enumerator.MoveNext())
          {
            if ((Object) enumerator.Current.gameObject == (Object) this.list_ExplosionStruct[index1].list_Explosion[index2].gameObject)
            {
              flag = false;
              break;
            }
          }
        }
        if (flag)
        {
          LANVODOR_ExplosionController insertObject = this.list_ExplosionStruct[index1].list_Explosion[index2];
          this.script_ExplosionObjectPoolControllerList.prefabObjectList.Add((ObjectPoolItemList) insertObject);
        }
      }
    }
  }

  private void Start()
  {
    this.InitExplosionPool();
  }

  private void Update()
  {
  }

  public delegate void actionMicrobeController();
}
