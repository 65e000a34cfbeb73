/*
 * Checks the game's small helper scripts, mostly by adding one to a bare object made with
 * Scenes.Make. Each test then runs frames and reads back the object, its transform, Screen, Input
 * or the captured log. A few tests start the Game scene instead, to see the helper working inside
 * play.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class PartsTests : GameTest
{
    [Fact]
    public void SoundManagerPlaysTheNamedOneShot()
    {
        Start();
        RunTo(45);
        Assert.Equal("Banana", Object.FindObjectOfType<AceSoundManager>().GetComponent<AudioSource>().lastOneShot.name);
    }

    static Swipe SwipeTo(float x, float y)
    {
        // The touch begins at (0,0) in one frame and ends at (x, y) in the next, so the swipe is
        // measured from the origin.
        Input.touches = new[] { new Touch { phase = TouchPhase.Began } };
        Engine.Frame();
        Input.touches = new[] { new Touch { position = new Vector2(x, y), phase = TouchPhase.Ended } };
        Engine.Frame();
        return Inputcontroller.swipeDirection;
    }

    [Fact]
    public void InputcontrollerTellsTheSwipeOfTheFirstTouch()
    {
        Scenes.Make("Input").AddComponent<Inputcontroller>();
        Assert.Equal(Swipe.Right, SwipeTo(300, 20));
        Assert.Equal(Swipe.Up, SwipeTo(-20, 300));
        // A move of 150 along x gives no swipe, while 300 does.
        Assert.Equal(Swipe.None, SwipeTo(150, 0));
        Assert.Equal(Swipe.Down, SwipeTo(0, -300));
        Input.touches = new Touch[0];
        // A frame with no touch sets the direction back to None.
        Engine.Frame();
        Assert.Equal(Swipe.None, Inputcontroller.swipeDirection);
    }

    [Fact]
    public void DestroyerRemovesTheParentOrItself()
    {
        GameObject group = Scenes.Make("Group"), child = Scenes.Make("Child", group.transform), lone = Scenes.Make("Lone");
        // The child's Destroyer removes its parent, and the child goes with it; the lone object's
        // Destroyer removes its own object. After the frame, each destroyed object tests as false.
        child.AddComponent<Destroyer>().SendMessage("OnBecameInvisible");
        lone.AddComponent<Destroyer>().SendMessage("OnBecameInvisible");
        Engine.Frame();
        Assert.False(group);
        Assert.False(child);
        Assert.False(lone);
    }

    [Fact]
    public void RandomObjectEnablerHidesAllThenShowsSome()
    {
        GameObject[] objects = Enumerable.Range(0, 4).Select(i => Scenes.Make("Object" + i)).ToArray();
        // The holder is made inactive so that activating it below runs the enabler with its fields
        // already set.
        GameObject holder = Scenes.Make("Holder", null, 0, 0, false);
        RandomObjectEnabler enabler = holder.AddComponent<RandomObjectEnabler>();
        enabler.objects = objects;
        enabler.NumOfEnableObjs = 2;
        holder.SetActive(true);
        Assert.DoesNotContain(objects, o => o.activeSelf);
        Engine.Frame();
        Assert.InRange(objects.Count(o => o.activeSelf), 1, 2);
    }

    [Fact]
    public void TriggerNotiferForcesTriggerAndTellsListenersTheTag()
    {
        GameObject notifier = Scenes.Make("Notifier"), listener = Scenes.Make("Listener"), other = Scenes.Make("Other");
        Collider collider = notifier.AddComponent<Collider>();
        other.tag = "Player";
        listener.AddComponent<triggerUsage>();
        TriggerNotifer trigger = notifier.AddComponent<TriggerNotifer>();
        trigger.TargetListners = new[] { listener };
        trigger.functionName = "listener";
        // The first frame sets the collider to trigger and logs that it did so.
        Assert.Contains("setting collider to trigger", Output(Engine.Frame));
        Assert.True(collider.isTrigger);
        Assert.Contains("from object tag :Player", Output(() => notifier.SendMessage("OnTriggerEnter", other.AddComponent<Collider>())));
    }

    [Fact]
    public void CurveRotationTurnsAlongTheCurveAndStartsOver()
    {
        curveRotation rotation = Scenes.Make("Spinner").AddComponent<curveRotation>();
        rotation.curve = new AnimationCurve(new Keyframe(0, 0), new Keyframe(1, 90));
        rotation.speed = 1;
        // Thirty frames at speed 1 is half a second, which reaches 45 degrees on the stub's linear
        // curve. Only z and w are compared.
        Engine.Frames(30);
        Quaternion expected = Quaternion.Euler(90, 0, 45);
        Assert.Equal(expected.z, rotation.transform.rotation.z, 3);
        Assert.Equal(expected.w, rotation.transform.rotation.w, 3);
        // By 62 frames the curve has passed its end at time 1 and started over, now at 1.5
        // degrees.
        Engine.Frames(32);
        Assert.Equal(Quaternion.Euler(90, 0, 1.5f).z, rotation.transform.rotation.z, 3);
    }

    [Theory]
    [InlineData(1920, 1080, 1, 1280, 720)]
    [InlineData(1080, 2340, 1, 696, 1509)]
    [InlineData(1080, 2340, 0, 1080, 2340)]
    public void ResolutionManagerLowersTheResolutionOnce(int width, int height, int resolutions, int newWidth, int newHeight)
    {
        Screen.width = width;
        Screen.height = height;
        // With no listed resolutions the size stays as it is, while the frame rate is set to 30 in
        // every case.
        Screen.resolutions = new Resolution[resolutions];
        GameObject manager = Scenes.Make("Resolution");
        manager.AddComponent<AceResolutionManager>();
        Engine.Frame();
        manager.SetActive(false);
        // Re-enabling the manager and running another frame must not lower the size a second time.
        manager.SetActive(true);
        Engine.Frame();
        Assert.Equal(new[] { newWidth, newHeight, 30 }, new[] { Screen.width, Screen.height, Application.targetFrameRate });
    }

    [Fact]
    public void GratificationTextShowsTheLastMessage()
    {
        Start();
        Scenes.Make("Gratification").AddComponent<gratficationTest>();
        Engine.Frame();
        Assert.Equal("Superb Playing", ui.gratificationText.text);
    }

    [Fact]
    public void TrailIsOnWhileJumping()
    {
        Start();
        Seconds(1);
        GameObject trail = Gamecontroller.Static.trail;
        Assert.False(trail.activeSelf);
        // The trail is off while running, on two frames after Jump, and off again a second later.
        Engine.Click("Jump");
        Engine.Frames(2);
        Assert.True(trail.activeSelf);
        Seconds(1);
        Assert.False(trail.activeSelf);
    }

    [Fact]
    public void RemapMapsBetweenRanges()
    {
        Assert.Equal(50f, 5f.Remap(0, 10, 0, 100));
        // Remap is not clamped: 0 lies one range-width below 1..2, which gives -1.
        Assert.Equal(-1f, 0f.Remap(1, 2, 0, 1));
    }
}
