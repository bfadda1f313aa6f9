/*
 * Shows the business name on a wall plate. A UI text is rendered through its own camera into a
 * render texture, and a normal map is built from that render so the letters look raised. Start
 * creates both textures, attaches them to the plate's material and keeps the text camera disabled,
 * so it renders only on demand. The text is redrawn once the game mode stops being FREE_BUILD and
 * again whenever the business name changes. In career mode the plate also offers renaming, gated
 * by the player's shares.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class CompanyNamePlate : MonoInteractable
{
    public UnityEngine.UI.Text m_text;
    public Camera m_textCamera;
    public MeshRenderer m_nameMesh;
    RenderTexture m_texture;
    Texture2D m_normalMap;

    void Start()
    {
        m_texture = new RenderTexture(512, 256, 32);
        m_normalMap = new Texture2D(512, 256, TextureFormat.RGBA32, false);

        m_textCamera.targetTexture = m_texture;
        m_textCamera.enabled = false;

        Material mat = m_nameMesh.material;
        mat.mainTexture = m_texture;

        mat.EnableKeyword("_NORMALMAP");
        mat.SetTexture("_BumpMap", m_normalMap);

        StartCoroutine(UpdateTextWhenGameIsLoaded());
        CareerStatus.s_onBusinessNameChanged += UpdateText;
    }




    void OnDestroy() 
	{
		CareerStatus.s_onBusinessNameChanged -= UpdateText;
		Destroy(m_texture);
		Destroy(m_normalMap);
	}



	IEnumerator UpdateTextWhenGameIsLoaded()
    {
        while (GameController.Get().m_gameMode == GameMode.FREE_BUILD)
        {
            yield return new WaitForEndOfFrame();
        }

        UpdateText();
    }

    public override List<WorldInteraction> GetInteractions()
    {
        List<WorldInteraction> interaction = new List<WorldInteraction>();

        if (GameController.Get().m_gameMode == GameMode.CAREER)
        {
            if (CareerStatus.Get().GetShares() >= CareerConstants.s_sharesToChangeName)
            {
                interaction.Add(new WorldInteraction(I2.Loc.ScriptLocalization.InWorldActions.RENAME_COMPANY, WorldInteraction.Control.DEFAULT, () =>
                {
					GameController.Get().SetCurrentState(new UIState(WorkshopUI.m_renameCompany.gameObject));
                }));
            }
            else
            {
                // Below the share threshold, a NONE-control entry explains why renaming is blocked
                // and shows the threshold as a percentage; its action does nothing.
                interaction.Add(new WorldInteraction(string.Format(I2.Loc.ScriptLocalization.InWorldActions.CANT_RENAME_COMPANY, StringExt.ToPercentage(CareerConstants.s_sharesToChangeName)), WorldInteraction.Control.NONE, () =>
                {
                }));
            }
        }

        return interaction;
    }


    void UpdateText()
    {
        if (GameController.Get().m_gameMode == GameMode.CAREER)
        {
            m_text.text = CareerStatus.Get().GetBusinessName();
        }
        else
        {
            m_text.text = I2.Loc.ScriptLocalization.Menu.FreeBuild;
        }

        m_textCamera.enabled = true;
        m_textCamera.Render();
        m_textCamera.enabled = false;

        // Write render to normal
        RenderTexture.active = m_texture;
        // ReadPixels copies from RenderTexture.active, which was just set to the freshly rendered
        // text.
        m_normalMap.ReadPixels(new Rect(0, 0, m_normalMap.width, m_normalMap.height), 0, 0);

        Color[] texture = m_normalMap.GetPixels();
        Color[] normalTexture = new Color[m_normalMap.width * m_normalMap.height];

        for (int y = 0; y < m_normalMap.height; ++y)
        {
            for (int x = 0; x < m_normalMap.width; ++x)
            {
                // Only nearly opaque pixels at least 2 pixels from every edge get a computed
                // normal, which keeps the 5x5 window inside the texture.
                if (texture[y * m_normalMap.width + x].a > 0.9f && x >= 2 && x < m_normalMap.width- 2 && y >= 2 && y < m_normalMap.height- 2)
                {
                    Vector3 normal = Vector3.zero;

                    for (int v = -2; v <= 2; ++v)
                    {
                        for (int u = -2; u <= 2; ++u)
                        {
                            // Each neighbour adds a unit vector tilted by its alpha, and equal
                            // alphas on opposite sides cancel the u and v parts. Inside a letter
                            // where every alpha is 1, each vector is (u, 11, v) and the sum points
                            // straight up. The remap below turns (0,1,0) into (0.75, 0.5, 0.75),
                            // stored as (0.75, 0.75, 1, 1). That equals the flat value, so only
                            // letter edges show relief.
                            normal += (new Vector3(u, 1.0f + texture[(y + v) * m_normalMap.width + x + u].a * 10, v)).normalized;
                        }
                    }

                    normal.Normalize();
                    normal = normal * -0.25f + new Vector3(0.75f, 0.75f, 0.75f);
                    normalTexture[y * m_normalMap.width + x] = new Color(normal.x, normal.z, 1.0f, 1.0f);
                }
                else
                {
                    normalTexture[y * m_normalMap.width + x] = new Color(0.75f, 0.75f, 1.0f, 1.0f);
                }
            }
        }

        m_normalMap.SetPixels(normalTexture);
        m_normalMap.Apply();
    }
}
