/*
 * Drives the map's NGUI drag panel. It fades the panel on Show and Hide, scales its contents
 * through the ZoomData steps, and moves it to map locations. The clip range is sized from the UI
 * camera at start and again on every ResolutionChanged event. Each zoom or focus move ends with
 * ResetClipping.
 */
using PAC.GUI;
using PAC.GUI.Windows.Events;
using PAC.Utility;
using PAC.EventSystem;
using UnityEngine;
using System.Collections.Generic;
using PAC.GUI.Objects;

public class NguiMapWindow : MapWindow
{
    public float FadeTime = 1.0f;

    public UIPanel PanelComponent;
    public FadingPanel FaderPanelComponent;
    public Camera uiCamera; // Must be the camera that NGUI is using 

    private UIDraggablePanel m_dragPanel;
    private Vector2 m_camSize = new Vector2();
    private Vector2 m_actualBounds = new Vector2();

    // Potential zoom levels
	public List<float> ZoomData;
    public Transform DragPanelContentsTransform;
    private int m_currentZoomIndex = 0;

    /// <summary>
    /// The focus point used after each zoom; its x and y are negated when zooming out.
    /// </summary>
    public Vector3 m_zoomOffset = Vector3.zero;


    protected override void DoAwake()
    {
        base.DoAwake();
        m_dragPanel = gameObject.GetComponent<UIDraggablePanel>();
        if (uiCamera == null)
        {
            // Falls back to the camera that renders this object's layer.
            uiCamera = NGUITools.FindCameraForLayer(gameObject.layer);
        }
    }

    protected override void AddMessageHandlers()
    {
        base.AddMessageHandlers();
        EventManager.Instance.Subscribe<ResolutionChanged>(OnResolutionChanged);
    }

    protected override void RemoveMessageHandlers()
    {
        base.RemoveMessageHandlers();
        EventManager.Instance.Unsubscribe<ResolutionChanged>(OnResolutionChanged);
    }

    protected override void DoStart()
    {
        base.DoStart();
        FaderPanelComponent.Alpha = 0.0f;
        CalculateBounds();
    }

    public override void Show()
    {
        base.Show();

        if (m_CurrentLocation != null)
        {
            FocusOnCurrentLocation();
        }
        FaderPanelComponent.FadeIn(FadeTime);
    }

    public override void Hide()
    {
        base.Hide();
        FaderPanelComponent.FadeOut(FadeTime);
    }

    public override void SetZoomLevel(int zoomValue)
    {

        // This should not happen, but just in case.
        if (FaderPanelComponent.Alpha == 0.0f)
        {
            // A fully transparent fader, as after DoStart or HideImmediate, means zoom requests
            // are dropped.
            return;
        }

        // Zoom out
        if (zoomValue < 0)
        {
            // A negative value steps one entry toward the start of ZoomData; zero or positive
            // steps toward the end. At either end the call returns unchanged.
            if (m_currentZoomIndex > 0)
            {
                --m_currentZoomIndex;
            }
            else
            {
                return;
            }
        // Zoom in
        }
        else
        {
            if (m_currentZoomIndex < ZoomData.Count - 1)
            {
                ++m_currentZoomIndex;
            }
            else
            {
                return;
            }
        }

        // With ZoomData 0.5, 1, 2 and index 1, a negative value gives index 0 and scale 0.5. An
        // offset of (10, 20, 0) then becomes the focus point (-10, -20, 0).
        float zoomScaleFactor = ZoomData[m_currentZoomIndex];   

        // Schedule a refocus, since the panel may have scrolled
        // offscreen after scaling.

        Vector3 targetFocusPoint = m_zoomOffset;

        if (zoomValue < 0)
        {
            targetFocusPoint.x *= -1.0f;
            targetFocusPoint.y *= -1.0f;
        }

        DragPanelContentsTransform.localScale = new Vector3(zoomScaleFactor, zoomScaleFactor, zoomScaleFactor);
        FocusOnPosition(targetFocusPoint);
        ResetClipping();
    }

    public override void FocusOnLocation(MapLocation loc)
    {
        // Focus against the actual vector distance to the map, since it
        // may have moved via scaling.

        Vector3 worldPosition = new Vector3();
        worldPosition = loc.transform.position;
        // x and y are negated and z is zeroed before the value is passed to the drag panel.
        worldPosition.x *= -1.0f;
        worldPosition.y *= -1.0f;
        worldPosition.z = 0.0f;
        m_dragPanel.MoveAbsolute(worldPosition);
        ResetClipping();
    }

    private void FocusOnPosition(Vector3 pos)
    {
        m_dragPanel.MoveAbsolute(pos);
        ResetClipping();
    }

    public override void FocusOnLocation(string ID)
    {
        // A linear search by UniqueID: the first match is focused, and an unknown ID does nothing.
        foreach (MapLocation location in m_objects)
        {
            if (location.UniqueID == ID)
            {
                FocusOnLocation(location);
                break;
            }
        }
    }

    public override void FocusOnCurrentLocation()
    {
        if (m_CurrentLocation != null)
        {
            FocusOnLocation(m_CurrentLocation);
        }
    }

    public override void HideImmediate()
    {
        base.HideImmediate();
        FaderPanelComponent.Alpha = 0f;
    }
    
    // This is necessary to get the drag panel to maintain its clipping of the draggable contents.
    // Otherwise, it'll "forget" if it's been clipped sometimes after the press/drag stops.
    private void ResetClipping()
    {
        // Simulates a press, then continues the active touch's drag. With no touch, it pulls the
        // contents back within bounds instead.
        m_dragPanel.Press(true);
        if (UICamera.currentTouch != null)
        {
            m_dragPanel.Drag();
        }
        else
        {
            m_dragPanel.RestrictWithinBounds(true);
        }
    }

    private void Dump()
    {
        Debug.Log("     Dumping Debug Info");
        Debug.Log("Camera rect is " + UICamera.current.GetComponent<Camera>().pixelRect.ToString());
        Debug.Log("The local positions is " + (this.transform.localPosition).ToString());
        Debug.Log("The Bounds are " + m_dragPanel.bounds.ToString());
        Debug.Log("The Bounds Size is " + (m_dragPanel.bounds.size.ToString()));    
    }

    private void OnResolutionChanged(ResolutionChanged theEvent)
    {
        CalculateBounds();
    }

    private void CalculateBounds()
    {
        // Resets local x and y to zero and keeps z, so the clip range is measured from the panel
        // origin.
        transform.localPosition = new Vector3(0, 0, transform.localPosition.z);

        Rect rect = uiCamera.pixelRect;

        float pixelSizeAdjustment = 1f;
        UIRoot root = NGUITools.FindInParents<UIRoot>(gameObject);
        // Camera pixels are scaled by the root's adjustment to get UI units.
        pixelSizeAdjustment = root.pixelSizeAdjustment;

        m_camSize.x = rect.width * pixelSizeAdjustment;
        m_camSize.y = rect.height * pixelSizeAdjustment;

        // The centre is offset by half the size, so the top-left corner sits at the origin. A 1280
        // by 720 camera at adjustment 1 gives (640, -360, 1280, 720), covering x 0 to 1280 and y
        // -720 to 0.
        PanelComponent.clipRange = new Vector4(m_camSize.x / 2, -m_camSize.y / 2, m_camSize.x, m_camSize.y);

        m_actualBounds = new Vector2();
        m_actualBounds.x = m_dragPanel.bounds.size.x;
        m_actualBounds.y = m_dragPanel.bounds.size.y;
    }

}
