/*
 * Base of every object in the world the player can interact with: it lists its interactions for
 * the walking state, and can be outlined as selected.
 */
using System.Collections.Generic;
using UnityEngine;

public abstract class MonoInteractable : MonoBehaviour
{
    public abstract List<WorldInteraction> GetInteractions();

    public void SetSelected(bool selected)
    {
        foreach (Renderer render in GetComponentsInChildren<Renderer>())
        {
            cakeslice.CustomOutline outline = render.GetComponent<cakeslice.CustomOutline>();
            if (!outline)
                outline = render.gameObject.AddComponent<cakeslice.CustomOutline>();
            outline.color = cakeslice.CustomOutline.REMOVABLE;
            outline.enabled = selected;
        }
    }
}
