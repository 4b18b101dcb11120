using System.Linq;
using Example;
using SmoothMoves;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.StandIn;
using Xunit;

public class BeachSuitsTests
{
    static Vector3 At(Component c) => c.transform.position;
    static bool AtSlot(Games_GeneralItem i) => (Vector2)At(i) == (Vector2)i.ShowPos;

    [Fact]
    public void BeachPartsGoBackOnTheToothThenSuits()
    {
        Host.Open("Beach");
        var game = Object.FindObjectOfType<Beach_General>();
        game.MAX_ROUND_COUNT = 1;

        // The parts fall off, the tooth turns shy, then the parts slide in at the sides.
        Assert.True(EngineHost.RunUntil(() => game.List_Teeths.Count == 1 && game.List_Teeths[0].script_Teeth_Skin.CurrentEmotion == Teeth_Skin_Emotion.EMOTION_TYPE.shy, 20));
        Teeth_General tooth = game.List_Teeths[0];
        BoneAnimation anim = tooth.script_Teeth_Skin.selfAnim;
        var parts = game.List_Items.Cast<Beach_Parts>().ToList();
        Assert.Equal(4, parts.Count);
        Assert.All(parts, p => Assert.Equal(0f, anim.Look("BeachPart_Item" + p.PartId).Color.a));
        Assert.True(EngineHost.RunUntil(() => parts.All(AtSlot), 10));

        // Where each part belongs on the body, in world points.
        Vector3 Place(Beach_Parts p) => tooth.transform.TransformPoint(Teeth_Skin_BeachSkin.GetPartTypePos(p.TeethType, p.PartType, p.PartId));

        // A part dropped on another part's place goes back to its slot; the tooth is sad.
        Host.Drag(At(parts[0]), Place(parts[1]));
        Assert.True(AtSlot(parts[0]));
        Assert.Equal(Teeth_Skin_Emotion.EMOTION_TYPE.sad, tooth.script_Teeth_Skin.CurrentEmotion);
        Assert.Equal(0f, anim.Look("BeachPart_Item" + parts[0].PartId).Color.a);
        for (int k = 0; k < 3; k++) Host.Drag(At(parts[0]), Place(parts[1]));

        // After more than three mistakes a grabbed part's place glows red (the hint). Each part
        // dropped near its place shows its bone again; the tooth is happy.
        foreach (Beach_Parts p in parts)
        {
            BoneLook bone = anim.Look("BeachPart_Item" + p.PartId);
            Host.Press(At(p));
            EngineHost.Run(0.2f);
            Assert.True(bone.Color.r == 1 && bone.Color.g == 0 && bone.Color.a > 0);
            Vector3 to = Place(p) + new Vector3(20, -20, 0);
            Host.Move(to);
            Host.Release(to);
            Assert.Equal(Color.white, bone.Color);
            Assert.Equal(Teeth_Skin_Emotion.EMOTION_TYPE.happy, tooth.script_Teeth_Skin.CurrentEmotion);
        }
        Assert.Empty(game.List_Items);

        Assert.True(EngineHost.RunUntil(() => SceneManager.GetActiveScene().name == "Loading", 20));
        Assert.Equal(GAMES_LEVEL.Suits, Loading_General.loadingLevel);
        Assert.Empty(EngineHost.Exceptions);
    }

    [Fact]
    public void SuitPartsGoToTheToothThatMissesThemThenHillsKing()
    {
        Host.Open("Suits");
        var game = Object.FindObjectOfType<Suits_General>();
        game.MAX_ROUND_COUNT = 1;

        // Each tooth misses one part of its suit; the parts lie below, one per tooth.
        Assert.True(EngineHost.RunUntil(() => game.List_Items.Count > 0 && game.List_Items.Count == game.List_Teeths.Count, 20));
        var items = game.List_Items.Cast<Suits_Item>().ToList();
        Assert.True(EngineHost.RunUntil(() => items.All(AtSlot), 10));
        Teeth_General Wearer(Suits_Item i) => game.List_Teeths.Single(t => t.script_Teeth_Skin.CurrentSuit == i.currentType);
        bool Shown(Suits_Item i) => i.boneStringArr.All(b => SmoothMoviesController.GetBone(Wearer(i).script_Teeth_Skin.selfAnim, b).visible);
        Vector3 Body(Teeth_General t) => t.script_Teeth_Skin.selfAnim.mRenderer.bounds.center;
        Assert.All(items, i => Assert.False(Shown(i)));

        // A part dropped on another tooth goes back; that tooth is sad.
        Teeth_General other = game.List_Teeths.First(t => t != Wearer(items[0]));
        Host.Drag(At(items[0]), Body(other));
        Assert.True(AtSlot(items[0]));
        Assert.Equal(Teeth_Skin_Emotion.EMOTION_TYPE.sad, other.script_Teeth_Skin.CurrentEmotion);

        // Each part dropped on the tooth that misses it is worn again; the tooth is happy.
        foreach (Suits_Item i in items)
        {
            Host.Drag(At(i), Body(Wearer(i)));
            Assert.True(Shown(i));
            Assert.Equal(Teeth_Skin_Emotion.EMOTION_TYPE.happy, Wearer(i).script_Teeth_Skin.CurrentEmotion);
        }
        Assert.Empty(game.List_Items);

        Assert.True(EngineHost.RunUntil(() => SceneManager.GetActiveScene().name == "Loading", 20));
        Assert.Equal(GAMES_LEVEL.HillsKing, Loading_General.loadingLevel);
        Assert.Empty(EngineHost.Exceptions);
    }
}
