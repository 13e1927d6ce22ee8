/*
 * Gives SceneAudioManager a two-entry menu track list on Start and takes it back on destroy. It
 * hands the same list over again each time the options window closes.
 */
using System.Collections.Generic;
using PAC.EventSystem;
using PAC.GameData.Serializables;
using PAC.GUI.Windows.Events;
using PAC.Sound;
using UnityEngine;

public class MainMenuMusic : MonoBehaviour
{
	private List<SceneAudio> m_sceneAudioList = new List<SceneAudio>();

	private void Start()
	{
		m_sceneAudioList.Add(new SceneAudio("title", 1f, false));
		m_sceneAudioList.Add(new SceneAudio("retro_title", 1f, true));
		SceneAudioManager.Instance.SetMenuAudio(m_sceneAudioList);
		EventManager.Instance.Subscribe<OptionsWindowClosing>(OnOptionsWindowClosing);
	}

	private void OnDestroy()
	{
		EventManager.Instance.Unsubscribe<OptionsWindowClosing>(OnOptionsWindowClosing);
		// Passes null in place of the list when this object goes away.
		SceneAudioManager.Instance.SetMenuAudio(null);
	}

	private void OnOptionsWindowClosing(OptionsWindowClosing theEvent)
	{
		SceneAudioManager.Instance.SetMenuAudio(m_sceneAudioList);
	}
}
