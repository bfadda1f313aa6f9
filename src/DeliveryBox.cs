/*
 * Shows a delivery box while the career has deliveries waiting, and lets the player collect them.
 * Every frame, Update toggles the collider and all child renderers together and keeps tutorial
 * highlighting in step with the main camera. Collecting fills the manifest UI, switches to it,
 * then collects the deliveries and updates the tutorial.
 */
using System.Collections.Generic;
using UnityEngine;
using PCBS;

public class DeliveryBox : MonoInteractable
{
    private Collider m_col;
    private Renderer[] m_renderer;
    private Camera m_lastCamera;

    [SerializeField]
    private float m_dlc2CheckNoPlayerRange;

    void Awake ()
    {
	    m_col = GetComponent<Collider>();
        m_renderer = GetComponentsInChildren<Renderer>();
    }

    public static bool DLC2IsPlayerTooClose(float _range, Vector3 _boxPos, bool _showWarning = true)
    {
        // Compares squared lengths to avoid a square root. A range of 2 gives 4, so a player
        // offset of (1,1,1), with squared length 3, counts as too close.
        var l_sqrRange = _range * _range;
        var l_dirToPlayer = _boxPos - WorkshopController.Get().PlayerController.transform.position;
        if (l_dirToPlayer.sqrMagnitude <= l_sqrRange)
        {
            if (_showWarning)
            {
                Debug.LogWarning("DeliveryBox:Player is too close, will not be turned on");
            }
            return true;
        }
        return false;
    }


    void Update ()
    {
        bool showDelivery = CareerStatus.Get() && CareerStatus.Get().DeliveriesWaiting();
        var l_colEnabled = m_col.enabled;
        if (GameController.IsITSupportDLC())
        {
            // Under the IT support DLC, a hidden box stays hidden while the player is within
            // range. Once it is shown, it is not hidden again because the player comes near.
            if (
                  showDelivery
                  && !l_colEnabled
                  && m_dlc2CheckNoPlayerRange > 0
                  && DLC2IsPlayerTooClose(m_dlc2CheckNoPlayerRange, this.transform.position)
               )
            {
                showDelivery = false;
            }
        }
        m_col.enabled = showDelivery;
        foreach (var item in m_renderer)
        {
            item.enabled = showDelivery;
        }

        if (showDelivery && m_lastCamera != Camera.main)
        {
            SetSelected(false);
            m_lastCamera = Camera.main;
        }

        // Runs after the camera-change deselect, so the tutorial highlight wins in the same frame.
        if (showDelivery && CareerStatus.Get().WantsTutorial(GameTutorial.COLLECT_DELIVERY))
        {
            SetSelected(true);
        }
    }
    
	public override List<WorldInteraction> GetInteractions()
	{
		List<WorldInteraction> interaction = new List<WorldInteraction>();

		interaction.Add(new WorldInteraction(I2.Loc.ScriptLocalization.InWorldActions.COLLECT_DELIVERY, WorldInteraction.Control.DEFAULT, () =>
		{
			Manifest manifest = WorkshopUI.m_manifest;
			// The manifest is filled from the list before CollectDeliveries runs.
			manifest.Init(CareerStatus.Get().ListDeliveries(), false);
			GameController.Get().SetCurrentState(new UIState(manifest.gameObject));
			CareerStatus.Get().CollectDeliveries();
            CareerStatus.Get().CheckTutorial(GameTutorial.COLLECT_DELIVERY);
        }));

		return interaction;
	}
}
