/*
 * Spawns a fixed number of pooled microbes one at a time on a randomized timer. Each microbe gets
 * a random Bezier path, and its stop position is kept apart from other live microbes on the same
 * path. Each spawned microbe is registered with the touch controller and tracked in list_Microbe.
 * When a microbe reports its destruction, it is unregistered, dropped from the list, and replaced
 * on screen by a pooled explosion chosen through list_ExplosionStruct. OnMicrobeControllerComplete
 * fires once the spawn cap is reached and no microbe is left alive.
 */
using System.Collections.Generic;
using UnityEngine;
using SmoothMoves;

public class HillsKing_MicrobeController : MonoBehaviour
{
  public HillsKing_MicrobeController.actionMicrobeController OnMicrobeControllerComplete;
  public HillsKing_General script_HillsKing_General;
  public ObjectPoolControllerList script_MicrobeObjectPoolControllerList;
  public ObjectPoolControllerList script_ExplosionObjectPoolControllerList;
  public List<BezierCurve> list_BezierCurvePath;
  public List<ExplosionToMcrobeStruct> list_ExplosionStruct;
  /// <summary>
  /// Live microbes. CheckPosition reads this list for spacing, and its emptiness is one of the two
  /// completion conditions.
  /// </summary>
  private List<HillsKing_Microbe> list_Microbe = new List<HillsKing_Microbe>();
  /// <summary>
  /// Incremented at the start of each GenerateMicrobe, so with the default cap of 25 the timer
  /// chain stops after the 25th spawn.
  /// </summary>
  private int microbeGenerationCount;
  private int maxMicrobeCount = 25;

  /// <summary>
  /// Returns true when a live microbe on the same curve stops within 50 units of posX, meaning posX
  /// is too close.
  /// </summary>
  private bool CheckPosition(BezierCurve bezierPath, float posX)
  {
    float minDistance = 50f;
    for (int index = 0; index < this.list_Microbe.Count; ++index)
    {
      if (this.list_Microbe[index].SelfBezierCurve == bezierPath && Mathf.Abs(posX - this.list_Microbe[index].StopPositionX) < minDistance)
        return true;
    }
    return false;
  }

  private float GetEndPositionX(BezierCurve bezierPath)
  {
    bool isTooClose = false;
    int tryCount = 0;
    int maxTryCount = 10000;
    float posX = 0.0f;
    // The allowed range is the teeth centre x plus or minus the full renderer width. For example,
    // a centre of 0 and a width of 200 gives -200 to 200.
    float minX = this.script_HillsKing_General.script_Teeth_General.transform.position.x - this.script_HillsKing_General.script_Teeth_General.script_Teeth_Skin.selfAnim.mRenderer.bounds.size.x;
    float maxX = this.script_HillsKing_General.script_Teeth_General.transform.position.x + this.script_HillsKing_General.script_Teeth_General.script_Teeth_Skin.selfAnim.mRenderer.bounds.size.x;
    do
    {
      isTooClose = false;
      posX = UnityEngine.Random.Range(minX, maxX);
      isTooClose = this.CheckPosition(bezierPath, posX);
      // After 10001 failed draws the loop logs and returns the last posX even if it is still too
      // close, so the method always ends.
      if (tryCount > maxTryCount)
      {
        UnityEngine.Debug.Log("!!! watchdog_counter !!! = " + this.list_Microbe.Count);
        break;
      }
      ++tryCount;
    }
    while (isTooClose);
    return posX;
  }

  private void OnMicrobeDestry(HillsKing_Microbe self)
  {
    this.script_HillsKing_General.script_TouchableObjectController.RemoveWatchObject(self.gameObject);
    this.list_Microbe.Remove(self);
    // Both conditions are needed. If only the list were checked, completion could fire in the gap
    // between two spawns, when no microbe happens to be alive.
    if (this.microbeGenerationCount >= this.maxMicrobeCount && this.list_Microbe.Count == 0)
      this.OnMicrobeControllerComplete();
    GameObject rndMicrobeExplosion = this.GetRndMicrobeExplosion(self);
    AnimationBone bone = SmoothMoviesController.GetBone(self.selfAnim, "Body");
    Vector3 position = self.transform.position;
    // The explosion takes the Body bone's x and y, which follow the animation, and the microbe's
    // own z for depth.
    rndMicrobeExplosion.transform.position = new Vector3(bone.boneTransform.position.x, bone.boneTransform.position.y, position.z);
    // GetRndMicrobeExplosion has just reset the scale to startScale, so the result is startScale
    // times the microbe's x scale.
    rndMicrobeExplosion.transform.localScale = rndMicrobeExplosion.transform.localScale * self.transform.localScale.x;
    AudioController.Instance.PlaySoundEffect(SOUND_TYPE.MICROB);
  }

  private void GenerateMicrobe()
  {
    ++this.microbeGenerationCount;
    HillsKing_Microbe hillsKingMicrobe = (HillsKing_Microbe) this.script_MicrobeObjectPoolControllerList.getObject();
    hillsKingMicrobe.SelfBezierCurve = this.list_BezierCurvePath[UnityEngine.Random.Range(0, this.list_BezierCurvePath.Count)];
    // Integer Range excludes the max, so this yields direction 0 or 1.
    hillsKingMicrobe.SelfDirectionType = (HillsKing_Microbe.DIRECTION_TYPE) UnityEngine.Random.Range(0, 2);
    hillsKingMicrobe.StopPositionX = this.GetEndPositionX(hillsKingMicrobe.SelfBezierCurve);
    // Speed and scale both grow as the curve's local z drops. With z = -3, speed is 0.1 - 2/100 =
    // 0.08 and scale is 0.5 - 2/50 = 0.46. With z = -5, they are 0.1 and 0.5.
    hillsKingMicrobe.SelfSpeed = 0.1f - (5f + hillsKingMicrobe.SelfBezierCurve.transform.localPosition.z) / 100f;
    hillsKingMicrobe.transform.localScale = Vector3.one * (0.5f - (5f + hillsKingMicrobe.SelfBezierCurve.transform.localPosition.z) / 50f);
    hillsKingMicrobe.transform.parent = this.transform;
    hillsKingMicrobe.OnMicrobeDestry = new HillsKing_Microbe.actionOnMicrobeDestry(this.OnMicrobeDestry);
    this.script_HillsKing_General.script_TouchableObjectController.AddWatchObject(hillsKingMicrobe.gameObject, hillsKingMicrobe, false);
    hillsKingMicrobe.Move();
    this.list_Microbe.Add(hillsKingMicrobe);
    // Schedules the next spawn, so GenerateMicrobe and GenerationMicrobeTimer form a
    // self-repeating chain.
    this.GenerationMicrobeTimer();
  }

  /// <summary>
  /// Starts spawning. Each call schedules at most one GenerateMicrobe 0.75 to 1.25 seconds later,
  /// and nothing is scheduled once the cap is reached.
  /// </summary>
  public void GenerationMicrobeTimer()
  {
    if (this.microbeGenerationCount >= this.maxMicrobeCount)
      return;
    this.Invoke("GenerateMicrobe", UnityEngine.Random.Range(0.75f, 1.25f));
  }

  private GameObject GetRndMicrobeExplosion(HillsKing_Microbe microbeScript)
  {
    GameObject explosionPrefab = null;
    using (List<ExplosionToMcrobeStruct>.Enumerator enumerator = this.list_ExplosionStruct.GetEnumerator())
    {
      while (enumerator.MoveNext())
      {
        ExplosionToMcrobeStruct current = enumerator.Current;
        // The loop has no break, so when several structs match the microbe's name, the last match
        // picks the explosion.
        if (microbeScript.gameObject.name.Contains(current.prefabMicrobe.gameObject.name))
          explosionPrefab = current.list_Explosion[UnityEngine.Random.Range(0, current.list_Explosion.Count)].gameObject;
      }
    }
    int objPoolIndex = -1;
    // Maps the chosen prefab to its index in the pool's prefab list, which getObject takes.
    for (int index = 0; index < this.script_ExplosionObjectPoolControllerList.prefabObjectList.Count; ++index)
    {
      if (this.script_ExplosionObjectPoolControllerList.prefabObjectList[index].gameObject == explosionPrefab)
      {
        objPoolIndex = index;
        break;
      }
    }
    LANVODOR_ExplosionController explosion = (LANVODOR_ExplosionController) this.script_ExplosionObjectPoolControllerList.getObject(objPoolIndex);
    explosion.transform.parent = this.script_ExplosionObjectPoolControllerList.transform;
    // Resetting the scale here lets OnMicrobeDestry multiply it without the result depending on
    // the object's earlier use.
    explosion.transform.localScale = Vector3.one * explosion.startScale;
    return explosion.gameObject;
  }

  /// <summary>
  /// Adds every explosion prefab from list_ExplosionStruct to the pool's prefab list and skips
  /// prefabs already there, so each is listed once.
  /// </summary>
  private void InitExplosionPool()
  {
    for (int structIndex = 0; structIndex < this.list_ExplosionStruct.Count; ++structIndex)
    {
      for (int explosionIndex = 0; explosionIndex < this.list_ExplosionStruct[structIndex].list_Explosion.Count; ++explosionIndex)
      {
        bool isNotInPool = true;
        using (List<ObjectPoolItemList>.Enumerator enumerator = this.script_ExplosionObjectPoolControllerList.prefabObjectList.GetEnumerator())
        {
          while (enumerator.MoveNext())
          {
            if (enumerator.Current.gameObject == this.list_ExplosionStruct[structIndex].list_Explosion[explosionIndex].gameObject)
            {
              isNotInPool = false;
              break;
            }
          }
        }
        if (isNotInPool)
        {
          LANVODOR_ExplosionController insertObject = this.list_ExplosionStruct[structIndex].list_Explosion[explosionIndex];
          this.script_ExplosionObjectPoolControllerList.prefabObjectList.Add(insertObject);
        }
      }
    }
  }

  private void Start()
  {
    // Fills the explosion pool's prefab list before any destroyed microbe needs to look up an
    // explosion.
    this.InitExplosionPool();
  }

  private void Update()
  {
  }

  public delegate void actionMicrobeController();
}
