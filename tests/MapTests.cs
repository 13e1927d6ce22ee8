/*
 * Tests the map window in a scene that BuildMap lays out by hand. The constructor registers that
 * builder under two scene names and loads "Town". Each test then posts GUI messages through
 * GuiManager and reads the results straight from the scene: the scale of "Contents", Town's world
 * position, the fader's alpha and whether the connector's line widget is enabled. Zoom posts a
 * step and returns the new scale at once, so zoom changes are expected to take effect without
 * running any frames.
 */
using System;
using System.Collections.Generic;
using PAC.GUI;
using UnityEngine;
using Xunit;

public class MapTests : GameTest
{
    /// <summary>
    /// The connector's line widget, reassigned by every BuildMap call, so after a scene load it
    /// names the line of the latest build.
    /// </summary>
    private UIWidget m_line;

    public MapTests()
    {
        // Both scene names share one builder, so loading "Forest" later rebuilds the same map; the
        // connector test relies on that.
        StandIn.RegisterScene("Town", BuildMap);
        StandIn.RegisterScene("Forest", BuildMap);
        Application.LoadLevel("Town");
        // A short step after the load lets the built scene settle before any test posts messages.
        StandIn.Step(0.1f);
    }

    /// <summary>
    /// The parent is set before the local position and scale, so both values are relative to the
    /// parent.
    /// </summary>
    private static GameObject Child(GameObject parent, string name, Vector3 position, Vector3 scale)
    {
        GameObject go = new GameObject(name);
        go.transform.parent = parent.transform;
        go.transform.localPosition = position;
        go.transform.localScale = scale;
        return go;
    }

    // Each scene holds the interface with the map: a 3000x2000 background, two locations and the line between them.
    private void BuildMap()
    {
        new GameObject("Camera").AddComponent<Camera>();
        GameObject root = new GameObject("UI Root");
        root.AddComponent<UIRoot>();
        GameObject win = Child(root, "Map", Vector3.zero, Vector3.one);
        UIPanel panel = win.AddComponent<UIPanel>();
        win.AddComponent<UIDraggablePanel>();
        NguiMapWindow map = win.AddComponent<NguiMapWindow>();
        map.PanelComponent = panel;
        map.FaderPanelComponent = win.AddComponent<FadingPanel>();
        // Three zoom levels; the zoom test expects steps to stop at both ends rather than wrap.
        map.ZoomData = new List<float> { 1f, 1.5f, 2f };
        GameObject contents = Child(win, "Contents", Vector3.zero, Vector3.one);
        map.DragPanelContentsTransform = contents.transform;
        // The background spans x from -1000 to 2000 and y from -1000 to 1000, so Town at (300,100)
        // and Forest at (-200,50) both lie inside it.
        Child(contents, "Background", new Vector3(500, 0, 0), new Vector3(3000, 2000, 1)).AddComponent<UIWidget>();
        MapLocation town = Child(contents, "Town", new Vector3(300, 100, 0), Vector3.one).AddComponent<MapLocation>();
        town.UniqueID = "Town";
        MapLocation forest = Child(contents, "Forest", new Vector3(-200, 50, 0), Vector3.one).AddComponent<MapLocation>();
        forest.UniqueID = "Forest";
        GameObject line = Child(contents, "Line", Vector3.zero, Vector3.one);
        m_line = line.AddComponent<UIWidget>();
        // The connector type is found by name in MapConnector's assembly, and its "Objects" list
        // is reached by reflection, so the line widget joins the objects the connector shows or
        // hides.
        Type connectorType = typeof(MapConnector).Assembly.GetType("NguiMapConnector");
        MapConnector connector = (MapConnector)line.AddComponent(connectorType);
        connector.From = town;
        connector.To = forest;
        ((List<UIWidget>)connectorType.GetField("Objects").GetValue(connector)).Add(m_line);
    }

    /// <summary>
    /// The scale is read right after the post, with no frames run between.
    /// </summary>
    private static float Zoom(int step)
    {
        GuiManager.Instance.Post("ZoomMap", step);
        return GameObject.Find("Contents").transform.localScale.x;
    }

    [Fact]
    public void ShowFocusesOnTheCurrentLocationAndZoomStepsThroughZoomData()
    {
        // With the map still closed, a zoom step leaves the scale at 1.
        Assert.Equal(1f, Zoom(1));
        // Opening the map is expected to centre it on the current location, which puts Town at the
        // world origin.
        GuiManager.Instance.Post("ToggleMap");
        Vector3 town = GameObject.Find("Town").transform.position;
        Assert.Equal(0f, town.x, 3);
        Assert.Equal(0f, town.y, 3);
        // 1.1 seconds of frames cover the fade-in.
        StandIn.Run(1.1f);
        Assert.Equal(1f, GameObject.Find("Map").GetComponent<FadingPanel>().Alpha);
        // Traced from 1: up to 1.5, up to 2, up again stays at 2, down to 1.5, down to 1, down
        // again stays at 1.
        Assert.Equal(new[] { 1.5f, 2f, 2f, 1.5f, 1f, 1f }, new[] { Zoom(1), Zoom(1), Zoom(1), Zoom(-1), Zoom(-1), Zoom(-1) });

        // A second toggle closes the map, which fades back to alpha 0.
        GuiManager.Instance.Post("ToggleMap");
        StandIn.Run(1.1f);
        Assert.Equal(0f, GameObject.Find("Map").GetComponent<FadingPanel>().Alpha);
        Assert.Empty(StandIn.Errors);
    }

    [Fact]
    public void ConnectorShowsOnceBothEndsAreVisited()
    {
        // Only Town has been loaded, so the line between Town and Forest starts hidden.
        Assert.False(m_line.enabled);
        // Loading Forest rebuilds the map, and m_line now names the new line, which is expected to
        // show now that both ends have been visited.
        Application.LoadLevel("Forest");
        StandIn.Step(0.1f);
        Assert.True(m_line.enabled);
    }
}
