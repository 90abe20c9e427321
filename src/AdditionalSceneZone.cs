/*
 * Loads or unloads one scene, chosen by build index, when a collider on a layer in the mask enters
 * this trigger; the zone's type decides which of the two actions it takes.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

[RequireComponent(typeof(Collider))]
public class AdditionalSceneZone : MonoBehaviour 
{
    public LayerMask mask;
    public ZoneType type;
    [HideInInspector]
    public int sceneIndex;

    public enum ZoneType
    {
        LOAD,
        UNLOAD
    }

    void OnTriggerEnter(Collider c)
    {
        if (!Utilities.IsMaskContainsLayer(this.mask, c.gameObject.layer))
            return;

        switch (type)
        {
            case ZoneType.LOAD:
                // Checking isLoaded first keeps a repeat entry from loading the same scene twice,
                // and the unload branch likewise skips a scene that is not loaded.
                if (!SceneManager.GetSceneByBuildIndex(this.sceneIndex).isLoaded)
                    RALNEDEX.SceneLoader.LoadScene(sceneIndex, false, true, LoadSceneMode.Additive);
                break;

            case ZoneType.UNLOAD:
                if (SceneManager.GetSceneByBuildIndex(this.sceneIndex).isLoaded)
                    SceneManager.UnloadSceneAsync(this.sceneIndex);
                break;
        }
    }
}
