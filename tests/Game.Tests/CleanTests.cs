using System.Linq;
using Example;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.StandIn;
using Xunit;

public class CleanTests
{
    /// <summary>
    /// Centre of the renderer's world bounds, used as the drop or steering target for sprites and
    /// tooth bodies.
    /// </summary>
    static Vector3 Center(Renderer r) => r.bounds.center;

    /// <summary>Drags with the finger so that `part` (moved with the dragged object) reaches `target`, a little wiggle each frame.</summary>
    static Vector3 Steer(Vector3 finger, Transform part, Vector3 target, int frame)
    {
        // The step is measured from the part, not from the finger, so any grab offset is allowed
        // for. Example: part at (0,0) and target at (100,0) give d=(100,0), which is clipped to
        // (40,0); on an even frame it becomes (40,3).
        Vector3 d = target - part.position;
        // Depth is ignored so it neither adds to the distance nor moves the finger in z.
        d.z = 0;
        if (d.magnitude > 40) d = d.normalized * 40;
        // The ±3 wiggle keeps the finger moving every frame, even once the part sits on its
        // target.
        d += new Vector3(0, frame % 2 == 0 ? 3 : -3, 0);
        finger += d;
        Host.Move(finger);
        return finger;
    }

    [Theory]
    [InlineData(true, GAMES_LEVEL.Trash)]
    [InlineData(false, GAMES_LEVEL.Menu)]
    public void CleaningTheTeethEndsInTheNextGameOrForUnpaidPlayersInTheMenu(bool paid, GAMES_LEVEL next)
    {
        Host.Start();
        Assert.True(EngineHost.RunUntil(() => SceneManager.GetActiveScene().name == "Menu", 60));
        // Set before Clean loads; the paid answer decides between Trash and Menu, as the inline
        // data pairs them.
        AlvitroUnityAdapter.AnswerPaid(paid);
        Random.InitState(7);
        SceneManager.LoadScene("Clean");
        // One frame so the scene's objects exist before they are looked up.
        EngineHost.Step();
        var game = Object.FindObjectOfType<Clean_General>();
        var microbes = Object.FindObjectOfType<Clean_MicrobeController>();
        var tools = Object.FindObjectOfType<Clean_ToolsController>();
        EngineHost.Run(0.5f);
        Assert.Equal(6, game.List_Teeths.Count);
        Assert.Contains(game.List_Teeths, t => t.script_Teeth_Skin.CurrentDirtyDepth > 0);

        // Pull each food out of its gum (along its axis, past 100) and let it fall.
        foreach (Clean_Food food in game.List_Items.Cast<Clean_Food>().ToList())
        {
            Vector3 from = Center(food.selfSprite._meshRenderer);
            // Pulls along the food's own vertical axis: a food flipped by a negative y scale is
            // pulled downward.
            Host.Drag(from, from + new Vector3(0, 150 * Mathf.Sign(food.transform.lossyScale.y)), 6);
        }
        EngineHost.Run(1.5f);
        Assert.Empty(game.List_Items);

        // Tap the microbes that jump in until 5 are gone.
        while (microbes.MicrobeDestroyCount < 5)
        {
            // A microbe counts as having jumped in once it is above y = -300; the wait is capped
            // at 10 seconds.
            Assert.True(EngineHost.RunUntil(() => Object.FindObjectsOfType<Clean_Microbe>().Any(m => m.transform.position.y > -300), 10));
            Host.Tap(Object.FindObjectsOfType<Clean_Microbe>().First(m => m.transform.position.y > -300).transform.position);
        }

        // The tools slide in: take the cap off the paste, drag its tip onto the brush's head.
        Clean_ToothPaste paste = tools.script_Clean_ToothPaste;
        Clean_ToothBrush brush = tools.script_Clean_ToothBrush;
        Assert.True(EngineHost.RunUntil(() => paste.IsShow, 5));
        Vector3 finger = paste.transform.position;
        // The first tap takes the cap off, which leaves it unparented.
        Host.Tap(finger);
        Assert.Null(paste.spriteAditional.transform.parent);
        Host.Press(finger);
        // At most 60 frames steer the paste's tip to the brush head, stopping once the paste is
        // set.
        for (int i = 0; i < 60 && !paste.IsSetPaste; i++)
            finger = Steer(finger, paste.pointGO.transform, brush.spriteAditional.transform.position, i);
        Assert.True(EngineHost.RunUntil(() => paste.IsPasteShow, 5));
        Assert.Equal(1f, brush.spriteAditional.color.a);
        Host.Release(paste.transform.position);

        // The brush comes to the middle; brush every tooth clean, then let go.
        Assert.True(EngineHost.RunUntil(() => !game.script_TouchableObjectController.IsWait && brush.transform.position.x == 100, 5));
        finger = brush.transform.position;
        Host.Press(finger);
        int frame = 0;
        foreach (Teeth_General tooth in game.List_Teeths)
            while (tooth.script_Teeth_Skin.CurrentDirtyDepth > 0 && frame < 3000)
                finger = Steer(finger, brush.spriteAditional.transform, Center(tooth.script_Teeth_Skin.selfAnim.mRenderer), frame++);
        Assert.All(game.List_Teeths, t => Assert.Equal(0, t.script_Teeth_Skin.CurrentDirtyDepth));
        Host.Release(finger);

        Assert.True(EngineHost.RunUntil(() => SceneManager.GetActiveScene().name == "Loading", 10));
        Assert.Equal(next, Loading_General.loadingLevel);
        Assert.True(EngineHost.RunUntil(() => SceneManager.GetActiveScene().name == next.ToString(), 10));
        // The adapter records "auth" among its calls during the run.
        Assert.Contains("auth", AlvitroUnityAdapter.Calls);
        Assert.Empty(EngineHost.Exceptions);
    }

    [Fact]
    public void FoodIsEatenOrBinnedUntilAllHaveFallenThenBeach()
    {
        Host.Open("Trash");
        Random.InitState(1);
        var game = Object.FindObjectOfType<Trash_General>();
        // Six products shorten the round to six falls.
        game.MAX_PRODUCT_COUNT = 6;
        Teeth_General tooth = game.script_Teeth_General;
        Trash_Trash bin = game.script_Trash_Trash;
        bool fed = false, binned = false;
        while (!(fed && binned))
        {
            Trash_Product food = null;
            // Takes a falling food at x = 0 below y = 200, and only of a kind not yet handled; the
            // lambda fills food for use below.
            Assert.True(EngineHost.RunUntil(() => (food = Object.FindObjectsOfType<Trash_Product>().FirstOrDefault(p =>
                p.transform.position.x == 0 && p.transform.position.y < 200 && (p.isProductUseful ? !fed : !binned))) != null, 20));
            if (food.isProductUseful)
            {
                Host.Drag(food.transform.position, Center(tooth.script_Teeth_Skin.selfAnim.mRenderer));
                // food == null turns true once Unity's object is destroyed, meaning it was eaten.
                Assert.True(EngineHost.RunUntil(() => food == null && tooth.script_Teeth_Skin.CurrentEmotion == Teeth_Skin_Emotion.EMOTION_TYPE.happy, 5));
                Assert.True(game.system_Clean.isPlaying);
                fed = true;
            }
            else
            {
                Host.Drag(food.transform.position, bin.boxCollider.bounds.center);
                Assert.True(bin.coverAnim.IsPlaying("Open"));
                Assert.True(EngineHost.RunUntil(() => bin.coverAnim.IsPlaying("Close"), 5));
                // A binned food is only deactivated, not destroyed.
                Assert.False(food.gameObject.activeSelf);
                binned = true;
            }
        }

        Assert.True(EngineHost.RunUntil(() => SceneManager.GetActiveScene().name == "Loading", 30));
        Assert.Equal(GAMES_LEVEL.Beach, Loading_General.loadingLevel);
        Assert.Empty(EngineHost.Exceptions);
    }
}
