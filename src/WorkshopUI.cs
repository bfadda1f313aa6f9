/*
 * Publishes the workshop's UI panels through static fields: Awake finds the storage and manifest
 * panels among its children (inactive ones too) and copies the inspector-assigned panels.
 */
using UnityEngine;

public class WorkshopUI : MonoBehaviour
{
    public static StorageUI m_storageUI;
    public static Manifest m_manifest;
    public static Component m_renameCompany;
    public static Component m_workingOnPC;

    public Component _renameCompany;
    public Component _workingOnPC;

    void Awake()
    {
        m_storageUI = GetComponentInChildren<StorageUI>(true);
        m_manifest = GetComponentInChildren<Manifest>(true);
        m_renameCompany = _renameCompany;
        m_workingOnPC = _workingOnPC;
    }
}
