/// <summary>
/// Keeps track of a tutorial object, its layer and its highlight tween
/// </summary>
internal class TrackedObject
{
    public enum ObjectType { UI, SceneItem , Command};
    public ObjectType Type;
    private TweenScale tween;
    private bool defaultItem;
    /// <summary>
    /// Captured once in the constructor; the highlight tween grows from it and KillTween snaps the
    /// object back to it.
    /// </summary>
    private UnityEngine.Vector3 localScale = UnityEngine.Vector3.zero;

    /// <summary>
    /// Reads o.transform at once, so o must not be null.
    /// </summary>
    public TrackedObject( UnityEngine.GameObject o, int layer, ObjectType type, string tag = "", bool def = false)
    {
        this.Obj = o;
        this.Layer = layer;
        this.Type = type;
        this.Tag = tag;
        this.defaultItem = def;
		this.localScale = this.Obj.transform.localScale;
	}
    public UnityEngine.GameObject Obj { get; private set; }
    public int Layer { get; private set; }
    public string Tag { get; private set; }

    public void ChangeLayerToTutorial()
    {
        var target = this.Obj;
        if (this.Type == ObjectType.Command)
        {
            // A Command object puts the whole panel tagged "CommandPanel" on the tutorial layer,
            // while the scale tween below still runs on Obj itself.
            target = UnityEngine.GameObject.FindGameObjectWithTag("CommandPanel");
        }
        this.SetLayerRecursively(target, 10);

		//we don't want to tween everything
		if (Tag != "TextBox" && Tag != "Inventory" && Tag != "Map" && Tag != "Cursor")
		{
			// With localScale (1,1,1) the object ping-pongs between (1,1,1) and (1.15,1.15,1)
			// every 0.75 seconds.
			this.tween = TweenScale.Begin(this.Obj, .75f, new UnityEngine.Vector3(localScale.x + .15f, localScale.y + .15f, localScale.z));
			tween.style = UITweener.Style.PingPong;
		}
    }
    public void ResetLayer()
    {
        this.KillTween();

        var target = this.Obj;
        if (this.Type == ObjectType.Command)
        {
            target = UnityEngine.GameObject.FindGameObjectWithTag("CommandPanel");
        }

        // Returns to fixed layers (8 for Command and UI, 0 for scene items), not to the Layer
        // stored at construction.
        if (this.Type == ObjectType.Command || this.Type == ObjectType.UI)
        {
            this.SetLayerRecursively(target, 8);
        }
        else
        {
            this.SetLayerRecursively(target, 0);
        }
    }
    public void KillTween()
    {
        // Only if a tween was started does this remove the TweenScale and restore the captured
        // scale.
        if (this.tween != null)
        {
            tween.StopAllCoroutines();
            Radical.RemoveComponent(this.Obj, typeof(TweenScale));
            this.Obj.transform.localScale = localScale;
        }
    }
    private void SetLayerRecursively(UnityEngine.GameObject obj, int newLayer)
    {
        // A null object or one named "Light" stops the walk, so everything under a "Light" keeps
        // its layer.
        if (null == obj)
            return;
        //ignore the light objects
        if (obj.name == "Light")
            return;

        obj.layer = newLayer;

        foreach (UnityEngine.Transform child in obj.transform)
        {
            if (null == child)
                continue;
            SetLayerRecursively(child.gameObject, newLayer);
        }
    }
    public void Destroy()
    {
        // Only drops references; it neither stops the tween nor resets the layer.
        this.Obj = null;
        this.tween = null;
    }
}
