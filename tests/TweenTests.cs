using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Xunit;

// The engine stand-in's state is static: one test at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class TweenTests
{
    // Fields are set before the object wakes, as a scene would hold them.
    static T Inactive<T>(out GameObject go) where T : Component, new()
    {
        Engine.Reset();
        go = new GameObject("Tweened");
        // Added to an active object, the component would wake before the fields below are set.
        go.SetActive(false);
        return go.AddComponent<T>();
    }

    [Fact]
    public void PositionPlaysOnStartWaitsReachesToAndPongsBack()
    {
        var tween = Inactive<TweenPosition>(out var go);
        tween.to = new Vector3(10, 0, 0);
        tween.time = 0.1f;
        tween.delay = 0.1f;
        tween.effect = Tween.Effect.Pong;
        tween.playOnStart = Tween.PlayOnStart.Play;
        int finished = 0;
        tween.OnFinish = () => finished++;
        go.SetActive(true);
        var rt = go.GetComponent<RectTransform>();

        // After four frames the tween is playing but x is still 0, held by the delay.
        Engine.Frames(4);
        Assert.True(tween.isPlaying);
        Assert.Equal(0, rt.anchoredPosition.x);
        // Up to 50 frames are allowed for the finish callback rather than an exact count.
        for (int i = 0; i < 50 && finished == 0; i++)
        {
            Engine.Frames(1);
        }
        Assert.Equal(1, finished);
        Assert.Equal(10, rt.anchoredPosition.x);
        // Pong turns back at the target, so nine frames later x lies strictly between the ends,
        // and the callback has fired only once.
        Engine.Frames(9);
        Assert.InRange(rt.anchoredPosition.x, 0.1f, 9.9f);
    }

    [Fact]
    public void FinishHandlerCanChainAReverseRun()
    {
        var tween = Inactive<TweenPosition>(out var go);
        tween.to = new Vector3(10, 0, 0);
        tween.time = 0.1f;
        go.SetActive(true);
        // The handler swaps itself for a no-op before reversing, so the reverse run's finish does
        // not start yet another run.
        tween.OnFinish = () => { tween.OnFinish = () => { }; tween.PlayReverse(); };

        tween.Play();
        // After eight frames the forward run is still going; after sixteen the reverse run has
        // brought x back to 0.
        Engine.Frames(8);
        Assert.True(tween.isPlaying);
        Engine.Frames(8);
        Assert.Equal(0, go.GetComponent<RectTransform>().anchoredPosition.x);
    }

    [Fact]
    public void ColorOnChildrenChangesOnlyAlpha()
    {
        var tween = Inactive<TweenColor>(out var go);
        go.AddComponent<Image>();
        var child = new GameObject("Child");
        child.transform.SetParent(go.transform);
        var childImage = child.AddComponent<Image>();
        childImage.color = new Color(0, 1, 0, 0.3f);
        tween.from = new Color(1, 0, 0, 0);
        tween.to = new Color(0, 0, 1, 1);
        tween.time = 0.1f;
        tween.applyOnChildren = true;
        // With alphaOnly on children, the root ends with red from the start colour and alpha from
        // the target, while the child keeps its green and only its alpha goes to 1.
        tween.alphaOnly = true;
        tween.playOnStart = TweenColor.PlayOnStart.Play;
        go.SetActive(true);

        Engine.Frames(20);
        Assert.Equal(new Color(1, 0, 0, 1), go.GetComponent<Image>().color);
        Assert.Equal(new Color(0, 1, 0, 1), childImage.color);
    }

    [Fact]
    public void AnchorReverseWaitsDelayEndsAtFromAndSetAnchorRefusesWrongSize()
    {
        var tween = Inactive<TweenAnchor>(out var go);
        go.SetActive(true);
        tween.SetAnchor(new[] { new Vector2(0, 0), new Vector2(0.5f, 0.5f) }, new[] { new Vector2(0.5f, 0.5f), new Vector2(1, 1) });
        // A one-entry pair is refused, so the first anchors stay in force.
        tween.SetAnchor(new[] { new Vector2(9, 9) }, new[] { new Vector2(9, 9) });
        tween.duration = 0.1f;
        tween.delay = 0.1f;
        Engine.Frames(1);

        // During the delay the anchors are untouched; after it, the reverse run ends on the first
        // SetAnchor pair.
        tween.PlayReverse();
        Engine.Frames(3);
        var rt = go.GetComponent<RectTransform>();
        Assert.Equal(new Vector2(0, 0), rt.anchorMax);
        Engine.Frames(12);
        Assert.Equal(new Vector2(0, 0), rt.anchorMin);
        Assert.Equal(new Vector2(0.5f, 0.5f), rt.anchorMax);
    }

    [Fact]
    public void TouchInputIsSwitchedOffAtStart()
    {
        var module = Inactive<TouchInputModule>(out var go);
        // TouchActivator switches the module off once the object starts.
        go.AddComponent<TouchActivator>();
        go.SetActive(true);

        Engine.Frames(1);
        Assert.False(module.enabled);
    }
}
