/*
 * Plays the game through a host that sends pointer input and advances simulated time, and checks
 * that the Gym level works from start to end and that several shared components behave correctly
 * when each is built into an empty scene. The end-to-end test opens the Gym scene and goes through
 * its three stages in order: hammering stones, dragging microbes into a bottle, then rubbing a
 * leaf. Between stages it waits on the touch controller's list of watched objects, and at the end
 * it expects the Loading scene aimed at the Clean level. The other tests call Fresh to reset the
 * engine, build only the objects they need and wake them, then test pools, explosions, particle
 * effects, the tutorial hand, camera fades and textured planes. Each test ends by asserting that
 * the engine host recorded no exceptions.
 */
using System.Collections.Generic;
using System.Linq;
using Example;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.StandIn;
using Xunit;

public class GymEffectsTests
{
    /// <summary>
    /// Moves the pointer from at to to in equal steps, so drag handlers see positions along the way
    /// instead of one jump. With the default 6 steps from x=0 to x=60, the host receives x = 10,
    /// 20, 30, 40, 50 and 60. The ref parameter is left on the target, so the next call starts
    /// where the pointer now is.
    /// </summary>
    static void MoveTo(ref Vector3 at, Vector3 to, int steps = 6)
    {
        Vector3 from = at;
        // i starts at 1 so the start point is not sent again, and the last step (i == steps) lands
        // exactly on to.
        for (int i = 1; i <= steps; i++) Host.Move(Vector3.Lerp(from, to, (float)i / steps));
        at = to;
    }

    [Fact]
    public void GymHammerBottleAndLeafCompleteTheGame()
    {
        Host.Open("Gym");
        // The cast expects the running game to be Gym_General; if it is anything else, the test
        // fails here.
        var gym = (Gym_General)Games_General.instance;
        // The list is kept by reference, so its Count follows the level as it changes the
        // touchable objects from stage to stage.
        var watched = gym.script_TouchableObjectController.List_objects;
        Assert.True(EngineHost.RunUntil(() => watched.Count == 1, 10));
        EngineHost.Run(1.5f);

        // Hammer each stone off the tooth: they fall and the tooth is happy.
        var stones = gym.script_TeethStoneController.list_Stones.ToList();
        // The single watched object is the one pressed and carried over the stones. The press is
        // held until every stone has been visited.
        Vector3 at = watched[0].SelfObj.transform.position;
        Host.Press(at);
        // Each stone gets 0.6 s of simulated time while the pointer rests on it, before the
        // pointer moves to the next one.
        foreach (Gym_TeethStone stone in stones) { MoveTo(ref at, stone.transform.position); EngineHost.Run(0.6f); }
        Host.Release(at);
        Assert.All(stones, s => Assert.True(s.IsFallDown));
        Assert.Equal(Teeth_Skin_Emotion.EMOTION_TYPE.happy, gym.script_Teeth_General.script_Teeth_Skin.CurrentEmotion);

        // Drop each microbe into the bottle.
        var bottle = (Gym_ItemBottle)gym.script_ItemController.GetItem(Gym_Item.ITEMS_TYPE.bottle);
        // Exact Vector3 equality means the bottle's entry movement must end exactly on ShowPos.
        // Three watched objects mark the start of the microbe stage.
        Assert.True(EngineHost.RunUntil(() => watched.Count == 3 && bottle.transform.position == bottle.ShowPos, 10));
        Assert.Empty(gym.script_TeethStoneController.list_Stones);
        // One let go far from the bottle flies back to its place.
        Gym_Microbe first = gym.script_MicrobeController.list_Microbes[0];
        at = first.transform.position;
        Host.Press(at);
        // The point (0, 200, 0) is far from the bottle, so this release must not count as a drop.
        MoveTo(ref at, new Vector3(0, 200, 0));
        Host.Release(at);
        // Checked right after the release, before any time runs, so the return has to be animated
        // rather than instant.
        Assert.NotEqual(first.ShowPos, first.transform.position);
        Assert.True(EngineHost.RunUntil(() => first.transform.position == first.ShowPos, 2));
        // ToList takes a copy because list_Microbes shrinks as each microbe is bottled. Iterating
        // the live list while it changes would throw.
        foreach (Gym_Microbe microbe in gym.script_MicrobeController.list_Microbes.ToList())
        {
            at = microbe.transform.position;
            Host.Press(at);
            // The drop is aimed at the bottle's pointGO rather than at the bottle's own position.
            MoveTo(ref at, bottle.pointGO.transform.position);
            Host.Release(at);
            EngineHost.Run(0.5f);
        }
        Assert.Empty(gym.script_MicrobeController.list_Microbes);

        // Rub the leaf on the tooth until the cream appears and the third gym shows.
        var leaf = gym.script_ItemController.GetItem(Gym_Item.ITEMS_TYPE.leaf);
        // The leaf stage begins once the leaf's object is the only one being watched.
        Assert.True(EngineHost.RunUntil(() => watched.Count == 1 && watched[0].SelfObj == leaf.gameObject, 10));
        at = leaf.transform.position;
        Host.Press(at);
        MoveTo(ref at, gym.script_LeafController.transform.position);
        // Twelve one-step moves alternate +40 and -40 in x, starting from the controller's
        // position x0. The pointer goes to x0+40, x0, x0+40 and so on, and after the even count it
        // ends back on x0.
        for (int i = 0; i < 12; i++) MoveTo(ref at, at + new Vector3(i % 2 == 0 ? 40 : -40, 0), 1);
        Host.Release(at);
        // Growth must be complete when the rubbing ends, with no extra simulated time.
        Assert.True(gym.script_LeafController.IsGrowComplete);

        // Up to 15 s is allowed for the level to finish and switch to Loading. After that the
        // third gym sprite is fully opaque and the next level is Clean.
        Assert.True(EngineHost.RunUntil(() => SceneManager.GetActiveScene().name == "Loading", 15));
        Assert.Equal(1f, gym.script_GymController.spriteGym3.selfSprite.color.a);
        Assert.Equal(GAMES_LEVEL.Clean, Loading_General.loadingLevel);
        Assert.Empty(EngineHost.Exceptions);
    }

    /// <summary>A fresh player with only the objects the builder makes, woken as a scene load wakes them.</summary>
    static void Fresh(System.Action build)
    {
        // Reset clears the scenes and state left by earlier tests. The single Step after Build
        // runs a first frame, so components have woken before the test touches them.
        EngineHost.Reset();
        EngineHost.Build(build);
        EngineHost.Step();
    }

    /// <summary>
    /// Target for the camera-fade callbacks, which name the method "Done" as a string, so it is
    /// found by name even though it is private. calls counts how many callbacks arrived.
    /// </summary>
    class Receiver : MonoBehaviour
    {
        public int calls;
        void Done() => calls++;
    }

    [Fact]
    public void PoolsHandOutAndTakeBackAndExplosionsEnd()
    {
        // These are assigned inside the builder lambda, so the test body can reach the built
        // objects after Fresh returns.
        ObjectPoolController pool = null;
        ObjectPoolControllerList explosions = null;
        ToonExplosion lone = null, heard = null;
        // Builds a ToonExplosion with a child ToonExplosionAction wired into its field. The
        // end-of-clip message is sent to that child.
        ToonExplosion Toon(string name)
        {
            var toon = Scenes.Obj<ToonExplosion>(name);
            toon.script_ToonExplosionAction = Scenes.Obj<ToonExplosionAction>("Action", toon.gameObject);
            return toon;
        }
        Fresh(() =>
        {
            pool = Scenes.Obj<ObjectPoolController>("Pool");
            // The item is registered as a prefab, so the pool makes copies from it.
            pool.prefabObject = EngineHost.Prefab(Scenes.Obj<ObjectPoolItem>("Item"));
            explosions = Scenes.Obj<ObjectPoolControllerList>("Explosions");
            // Two explosion prefabs; getObject takes an index into this list.
            explosions.prefabObjectList = new List<ObjectPoolItemList>
            {
                EngineHost.Prefab(Scenes.Obj<LANVODOR_ExplosionController>("Boom0")),
                EngineHost.Prefab(Scenes.Obj<LANVODOR_ExplosionController>("Boom1")),
            };
            lone = Toon("Lone");
            heard = Toon("Heard");
        });

        // An item handed back with addObject is deactivated. The next getObject returns that same
        // instance and activates it again.
        ObjectPoolItem item = pool.getObject();
        pool.addObject(item);
        Assert.False(item.gameObject.activeSelf);
        Assert.Same(item, pool.getObject());
        Assert.True(item.gameObject.activeSelf);

        // An explosion switched off (its effect over) goes back to the queue of its own prefab.
        ObjectPoolItemList boom = explosions.getObject(1);
        // Only deactivating the object, without calling addObject, is enough for the list pool to
        // reuse it.
        boom.gameObject.SetActive(false);
        // Index 0 gives a different object, so inactive objects are matched to the prefab they
        // came from.
        Assert.NotSame(boom, explosions.getObject(0));
        Assert.Same(boom, explosions.getObject(1));

        // The end of the explosion clip: reported to a listener, else the explosion removes itself.
        ToonExplosion.EXPLOSION_ACTION reported = ToonExplosion.EXPLOSION_ACTION.none;
        // Only heard has a listener, so lone has to handle the end itself.
        heard.OnToonExplosion = (self, action) => reported = action;
        heard.script_ToonExplosionAction.SendMessage("OnExplosionComplete");
        lone.script_ToonExplosionAction.SendMessage("OnExplosionComplete");
        // Destroy is deferred, so one Step is needed before the destroyed explosion reads as gone.
        EngineHost.Step();
        Assert.Equal(ToonExplosion.EXPLOSION_ACTION.complete, reported);
        // The == operator is used instead of Assert.Null or Assert.NotNull because Unity's
        // overloaded == reports a destroyed object as null, which a plain reference check would
        // not.
        Assert.True(heard != null);
        Assert.True(lone == null);
        Assert.Empty(EngineHost.Exceptions);
    }

    [Fact]
    public void EffectsPlayStopAndMove()
    {
        Games_CompleteEffect complete = null;
        ParticleSystem looped = null;
        Transform wander = null, orbit = null;
        Fresh(() =>
        {
            complete = Scenes.CompleteEffect();
            looped = Scenes.Obj<ParticleSystem>("Looped");
            // With loop set, only the auto-stop component can end the effect.
            looped.loop = true;
            looped.gameObject.AddComponent<CFX_AutoStopLoopedEffect>();
            looped.gameObject.AddComponent<CFX_Demo_Translate>();
            wander = Scenes.Obj<CFX_Demo_RandomDirectionTranslate>("Wander").transform;
            wander.GetComponent<CFX_Demo_RandomDirectionTranslate>().baseDir = Vector3.right;
            // The extra arguments are parent and x, placing the camera 100 units from the Center
            // object, so rotating around that center changes its position.
            orbit = Scenes.Obj<CFX_Demo_RotateCamera>("Orbit", null, 100).transform;
            orbit.GetComponent<CFX_Demo_RotateCamera>().rotationCenter = Scenes.Obj("Center").transform;
        });
        complete.Launch();
        // The true argument includes inactive children, so Launch must activate every particle
        // system in the effect.
        Assert.All(complete.GetComponentsInChildren<ParticleSystem>(true), p => Assert.True(p.gameObject.activeInHierarchy));

        looped.Play();
        Vector3 wanderFrom = wander.position, orbitFrom = orbit.position, loopedFrom = looped.transform.position;
        EngineHost.Run(1);
        Assert.True(looped.isPlaying);
        Assert.NotEqual(loopedFrom, looped.transform.position);
        // Over 1 s along baseDir = right, the wanderer must cover more than 20 units in x.
        Assert.True(wander.position.x > wanderFrom.x + 20);
        Assert.NotEqual(orbitFrom, orbit.position);

        // After its 2.5 s the looped effect stops, and its mover with it.
        EngineHost.Run(1.6f);
        Assert.False(looped.isPlaying);
        loopedFrom = looped.transform.position;
        // A position unchanged over another 0.5 s shows that the translate component stopped along
        // with the effect.
        EngineHost.Run(0.5f);
        Assert.Equal(loopedFrom, looped.transform.position);
        Assert.Empty(EngineHost.Exceptions);
    }

    [Fact]
    public void TutorialHandLoopsAndCameraFadesCallBack()
    {
        TutorialObject hand = null;
        GameObject target = null;
        Receiver receiver = null;
        Fresh(() =>
        {
            Scenes.MainCamera();
            // The arguments are parent, x and y: the hand starts at (-200, 0), inactive, with a
            // sprite for fading.
            hand = Scenes.Obj<TutorialObject>("Hand", null, -200, 0);
            hand.selfSprite = hand.gameObject.AddComponent<SmoothMoves.Sprite>();
            hand.gameObject.SetActive(false);
            // The target sits at (100, 50).
            target = Scenes.Obj("Target", null, 100, 50);
            receiver = Scenes.Obj<Receiver>("Receiver");
        });

        // Show activates the hand and fades its sprite in until alpha is exactly 1.
        hand.Show(target);
        Assert.True(EngineHost.RunUntil(() => hand.selfSprite.color.a == 1, 1));
        // The hand goes to the target (100, 50), back to its start (-200, 0), then to the target
        // again. y follows from x: positive x means the target's y of 50, otherwise 0.
        foreach (float x in new[] { 100f, -200f, 100f })
        {
            Assert.True(EngineHost.RunUntil(() => hand.transform.position.x == x && hand.transform.position.y == (x > 0 ? 50 : 0), 5));
            hand.Show(null);   // no target: the loop goes on as it was
        }
        // Hide deactivates the hand at once, with no time run.
        hand.Hide();
        Assert.False(hand.gameObject.activeSelf);

        // Fading in ends at alpha 1 and fading out at 0. Each fade calls Done on the receiver
        // exactly once, so the count goes 1 and then 2.
        CameraFadeController.CameraFadeIn(receiver.gameObject, "Done");
        Assert.True(EngineHost.RunUntil(() => receiver.calls == 1, 2));
        Assert.Equal(1f, iTween.CameraFadeAlpha);
        CameraFadeController.CameraFadeOut(receiver.gameObject, "Done");
        Assert.True(EngineHost.RunUntil(() => receiver.calls == 2, 2));
        Assert.Equal(0f, iTween.CameraFadeAlpha);
        Assert.Empty(EngineHost.Exceptions);
    }

    [Fact]
    public void PicturePlanesShowTheirImageAndReleaseIt()
    {
        PlaneTextureController plane = null;
        BgPlaneTextureController bg = null;
        LoadingBgPlaneTextureController loading = null;
        // A 1024x768 texture given directly to the loading plane, with no loading by name.
        Texture2D own = new Texture2D(1024, 768) { name = "bg_loading" };
        Fresh(() =>
        {
            plane = Scenes.Obj<PlaneTextureController>("Plane");
            plane.gameObject.AddComponent<MeshRenderer>();
            plane.pngName = "bg_loading";
            bg = Scenes.Obj<BgPlaneTextureController>("Bg");
            bg.gameObject.AddComponent<MeshRenderer>();
            bg.pngNameArr = new[] { "bg_loading" };
            loading = Scenes.Obj<LoadingBgPlaneTextureController>("LoadingBg");
            loading.gameObject.AddComponent<MeshRenderer>();
            loading.usesTexture = own;
        });

        // No language picture here: the English one shows, 0.1 unit per pixel (mirrored in x).
        Texture shown = plane.GetComponent<Renderer>().material.mainTexture;
        Assert.Equal("bg_loading-en", shown.name);
        Assert.Equal(new Vector3(-0.1f * shown.width, 1, 0.1f * shown.height), plane.transform.localScale);
        // The background plane shows the same texture instance, not a second copy.
        Assert.Same(shown, bg.GetComponent<Renderer>().material.mainTexture);
        Assert.Same(own, loading.GetComponent<Renderer>().material.mainTexture);
        // For 1024x768 the rule gives (-102.4, 1, 76.8).
        Assert.Equal(new Vector3(-102.4f, 1, 76.8f), loading.transform.localScale);

        // One load is counted for the shared picture; the texture given directly is not counted.
        Assert.Equal(1, SpriteTexturesController.GetLoadTextureCount());
        Object.Destroy(plane.gameObject);
        // Destroy takes effect at the end of a frame, so the count is read after a Step.
        EngineHost.Step();
        Assert.Equal(0, SpriteTexturesController.GetLoadTextureCount());
        Assert.Empty(EngineHost.Exceptions);
    }
}
