// Small working replacement for the Radical helper library, written from its callers here.
using System;
using UnityEngine;

public static class Radical
{
    // Destroys the object's component of that type; a behaviour stops updating at once.
    public static void RemoveComponent(GameObject go, Type componentType)
    {
        Component comp = go != null ? go.GetComponent(componentType) : null;
        if (comp == null)
        {
            return;
        }
        Behaviour behaviour = comp as Behaviour;
        if (behaviour != null)
        {
            behaviour.enabled = false;
        }
        UnityEngine.Object.Destroy(comp);
    }
}
