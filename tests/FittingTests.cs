using System;
using UnityEngine;
using Xunit;

/// <summary>
/// Fitting the 800x480 layout to other screens: AdjustPositionX and UIViewport.
/// </summary>
public class FittingTests : Fresh
{
    // 1280x720 is 1.0667 times as wide for its height as 800x480.
    private const float sx = 1280 * 480f / 800f / 720f;

    /// <summary>
    /// An object at x 30 with the widgets that add puts there and an AdjustPositionX set to the
    /// mode, woken as the engine wakes an object that turns active.
    /// </summary>
    private static GameObject Fit(AdjustType ad, Action<GameObject> add)
    {
        GameObject go = new GameObject("Fit");
        go.active = false;
        go.transform.localPosition = new Vector3(30, 5, 0);
        add(go);
        go.AddComponent<AdjustPositionX>().ad = ad;
        go.active = true;
        Assert.Equal(30 * sx, go.transform.localPosition.x, 3);
        return go;
    }

    [Fact]
    public void AdjustPositionXStretchesByScreenAspect()
    {
        Screen.width = 1280;
        Screen.height = 720;

        GameObject sprite = Fit(AdjustType.adjustScale, go => go.AddComponent<UISprite>().width = 300);
        GameObject panel = Fit(AdjustType.adjustScale, go => go.AddComponent<UIPanel>());
        GameObject grid = Fit(AdjustType.adjustSprite, go => { go.AddComponent<UISprite>(); go.AddComponent<UIGrid>(); });
        GameObject scale = Fit(AdjustType.adjustScale, go => { });
        GameObject tween = Fit(AdjustType.adjustTweenPosition, go =>
        {
            TweenPosition t = go.AddComponent<TweenPosition>();
            t.from = new Vector3(30, 1, 0);
            t.to = new Vector3(60, 2, 0);
        });

        Assert.Equal(320, sprite.GetComponent<UISprite>().width);
        Assert.Equal(Vector3.one, sprite.transform.localScale);
        Assert.Equal(800 * sx, panel.GetComponent<UIPanel>().GetViewSize().x, 3);
        Assert.Equal(480f, panel.GetComponent<UIPanel>().GetViewSize().y);
        Assert.Equal(200 * sx, grid.GetComponent<UIGrid>().cellWidth, 3);
        Assert.Equal(200 * sx, grid.GetComponent<UIGrid>().cellHeight, 3);
        Assert.Equal(100, grid.GetComponent<UISprite>().width);
        Assert.Equal(sx, scale.transform.localScale.x, 5);
        Assert.Equal(1f, scale.transform.localScale.y);
        Assert.Equal(new Vector3(30 * sx, 1, 0), tween.GetComponent<TweenPosition>().from);
        Assert.Equal(new Vector3(60 * sx, 2, 0), tween.GetComponent<TweenPosition>().to);
    }

    [Fact]
    public void UIViewportFollowsItsCornersOnScreen()
    {
        // The comment's example: corners at (100, 600) and (500, 200) on a 1000x800 screen.
        Screen.width = 1000;
        Screen.height = 800;
        Camera source = new GameObject("Source").AddComponent<Camera>();
        source.orthographicSize = 4;
        GameObject go = new GameObject("Viewport");
        Camera camera = go.AddComponent<Camera>();
        UIViewport viewport = go.AddComponent<UIViewport>();
        viewport.sourceCamera = source;
        viewport.topLeft = new GameObject("TopLeft").transform;
        viewport.topLeft.position = new Vector3(-4, 2, 0);
        viewport.bottomRight = new GameObject("BottomRight").transform;
        viewport.bottomRight.position = new Vector3(0, -2, 0);
        viewport.fullSize = 2;

        Application.RunFrames(1);

        Assert.Equal(new Rect(0.1f, 0.25f, 0.4f, 0.5f), camera.rect);
        Assert.Equal(1f, camera.orthographicSize);
    }

    [Fact]
    public void MapAndDressFitTheScreen()
    {
        Screen.width = 1280;
        Screen.height = 720;

        Open("Map");

        Assert.Equal(200 * sx, Get<UIGrid>("Dots").cellWidth, 3);

        Open("Dress");
        Camera camera = Get<Camera>("PersonCamera");

        // The main camera shows 2 units of height: 360 pixels a unit, the corners 1 unit apart.
        Assert.Equal(460f / 1280, camera.rect.x, 5);
        Assert.Equal(180f / 720, camera.rect.y, 5);
        Assert.Equal(360f / 1280, camera.rect.width, 5);
        Assert.Equal(0.5f, camera.rect.height, 5);
        Assert.Equal(0.5f, camera.orthographicSize, 5);
    }
}
