/*
 * The workshop scene's controller: what the player carries, the PCs stored in the cupboard, the
 * video wall's chosen picture and the save system that autosaves the workshop.
 */
using System.Collections.Generic;
using UnityEngine;

public class WorkshopController : MonoBehaviour
{
    public Component PlayerController;
    public SaveLoadSystem slsys = new SaveLoadSystem();
    public Case m_carriedCase;
    public GameObject m_carriedObject;
    public List<Case> m_storedCases = new List<Case>();

    public int VideoWallWallpaperIndex
    {
        get;
        set;
    } = JALNOVEX_VideoWall_Interactable.DefaultWallpaperIndex;

    public static WorkshopController Get()
    {
        return SceneOnlySingleton<WorkshopController>.Instance;
    }

    public Case GetCarriedCase()
    {
        return m_carriedCase;
    }

    public void StoreCarriedCase()
    {
        m_storedCases.Add(m_carriedCase);
        m_carriedCase.gameObject.SetActive(false);
        m_carriedCase = null;
    }

    public bool AreHandsFree()
    {
        return !m_carriedCase && !m_carriedObject;
    }

    public bool CanPickUp()
    {
        return AreHandsFree();
    }
}
