/*
 * Plays a credits video into a render texture and scrolls localized credit lines upward in step
 * with the video's playback time. `Init` rebuilds the text entries from the "Credits" localization
 * terms, measures their total height, and runs again whenever the language changes. `OnEnable`
 * restarts the video and works out the scroll speed from that height and the clip length. `Update`
 * derives the text position from the video time, so speeding up the video speeds up the scroll,
 * and it leaves the screen when the video ends or back is pressed.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Video;

public class Credits : MonoBehaviour
{
	[SerializeField] private Text m_title;
	[SerializeField] private Text m_names;
	[SerializeField] private Transform m_creditsContainer;
	[SerializeField] private VideoPlayer m_videoPlayer;
	[SerializeField] private VerticalLayoutGroup m_verticalLayoutGroup;
	/// <summary>
	/// Extra distance kept below the screen at the start and above it at the end, so text enters
	/// and leaves fully off screen.
	/// </summary>
	[SerializeField] private float m_textPositionUpAndBottomOffset;
	private RectTransform m_creditsContainerRT;
	private float m_totalTextHeight;
	private float m_scrollSpeed;
	private float m_initialTextPosition;

	private void Init()
	{
		// `DestroyImmediate` removes the previous entries right away, so a rebuild after a
		// language change does not add to old entries or count their height.
		foreach (Text text in m_verticalLayoutGroup.GetComponentsInChildren<Text>())
		{
			DestroyImmediate(text.gameObject);
		}

		m_creditsContainerRT = m_creditsContainer as RectTransform;

		if (m_videoPlayer.targetTexture != null)
		{
			m_videoPlayer.targetTexture.Release();
		}
		RenderTexture renderTexture = new RenderTexture(1920, 1080, 0);
		renderTexture.Create();
		m_videoPlayer.targetTexture = renderTexture;

		RawImage rawImage = m_videoPlayer.GetComponent<RawImage>();
		rawImage.texture = renderTexture;

		m_totalTextHeight = 0;

		m_totalTextHeight += m_title.preferredHeight;
		m_totalTextHeight += m_names.preferredHeight;
		foreach (string key in I2.Loc.LocalizationManager.GetTermsList("Credits"))
		{
			Text currentText = null;
			bool hasSpaceAfter = false;
			// Terms whose key starts with `Credits/TITLE` are cloned from the title template.
			// Every other term uses the names template and gets three blank lines after it.
			if (key.StartsWith("Credits/TITLE"))
			{
				currentText = Instantiate(m_title, m_creditsContainer);
			}
			else
			{
				hasSpaceAfter = true;
				currentText = Instantiate(m_names, m_creditsContainer);
			}

			currentText.text = key.Localized(true);
			if (hasSpaceAfter) currentText.text += "\n\n\n";
			currentText.gameObject.SetActive(true);
			m_totalTextHeight += currentText.preferredHeight;
			m_totalTextHeight += m_verticalLayoutGroup.spacing;
		}
		// Each entry added one spacing, but `n` entries only have `n - 1` gaps, so one spacing is
		// taken back.
		m_totalTextHeight -= m_verticalLayoutGroup.spacing;
	}

	public void Awake()
	{
		I2.Loc.LocalizationManager.OnLocalizeEvent += OnLocalize;
		Init();
	}

	public void OnEnable()
	{
		m_videoPlayer.frame = 0;
		m_videoPlayer.Prepare();
		m_videoPlayer.playbackSpeed = 1;
		m_videoPlayer.Play();
		// Starts the container one screen height plus the offset below its anchor.
		m_initialTextPosition = -Screen.height - m_textPositionUpAndBottomOffset;
		m_creditsContainerRT.anchoredPosition = m_creditsContainerRT.anchoredPosition.WithY(m_initialTextPosition);
		// For example, with text of 3000, a screen of 1080 and an offset of 100, the container
		// travels 4280. Over a 60 s clip that is about 71.3 units per second, so the last line
		// clears the top just as the clip ends.
		float totalScreenTravelHeight = m_totalTextHeight + Screen.height + (m_textPositionUpAndBottomOffset * 2);
		m_scrollSpeed = totalScreenTravelHeight / (float)m_videoPlayer.clip.length;
	}

	void Update()
	{
		// Holding the action key plays the video at 4x speed. The text position is computed from
		// video time, so the scroll speeds up 4x with it.
		m_videoPlayer.playbackSpeed = PCBSInput.m_action.IsHeld() ? 4 : 1;
		m_creditsContainerRT.anchoredPosition = m_creditsContainerRT.anchoredPosition.WithY(m_initialTextPosition + ((float)m_videoPlayer.time * m_scrollSpeed));
		// The `time > 0` check stops the screen from closing before the prepared video has started
		// playing.
		if ((m_videoPlayer.time > 0 && !m_videoPlayer.isPlaying) || PCBSInput.m_menuBack.IsDown())
		{
			GameController.Get().GoToPreviousState();
		}
	}

	private void OnLocalize()
	{
		Init();
	}

	private void OnDestroy()
	{
		I2.Loc.LocalizationManager.OnLocalizeEvent -= OnLocalize;
	}
}
