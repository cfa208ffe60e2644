/*
 * Toggles the global audio listener volume between silence and the last nonzero level on each
 * button click, starting from the saved common volume and saving the new volume back to it after
 * every click.
 */
using UnityEngine;
using UnityEngine.UI;

[RequireComponent(typeof(Button))]
public class MuteButton : MonoBehaviour
{
    float defaultVolume = 1;

    void Awake()
    {
        AudioListener.volume = IUMobileSettings.CommonVolume;
        GetComponent<Button>().onClick.SetListener(() => {

            if (AudioListener.volume > 0)
            {
                // Remembers the level in use before muting so that the next click can restore it.
                defaultVolume = AudioListener.volume;
                AudioListener.volume = 0;
            }
            else
            {
                if (defaultVolume == 0)
                {
                    defaultVolume = 1;
                }
                AudioListener.volume = defaultVolume;
            }
            IUMobileSettings.CommonVolume = AudioListener.volume;
        });
    }
}
