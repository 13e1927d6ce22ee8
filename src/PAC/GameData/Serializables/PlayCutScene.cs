using System.Collections;
using PAC.EventSystem;
using PAC.Main;
using PAC.Sound;

namespace PAC.GameData.Serializables
{
    /// <summary>
    /// Plays the named cut-scene (its clip in the sound data) and posts ActionCompletedEvent when it has run out.
    /// </summary>
    public class PlayCutScene : IAction
    {
        public string Name { get; set; }

        public void Execute(object context)
        {
            GameController.Instance.StartCoroutine(Play());
        }

        private IEnumerator Play()
        {
            ISoundClip clip = SoundManager.Instance.GetOrLoadClip(Name);
            if (clip != null)
            {
                clip.Play();
                while (clip.isPlaying)
                {
                    yield return null;
                }
            }
            EventManager.Instance.Post(new ActionCompletedEvent());
        }
    }
}
