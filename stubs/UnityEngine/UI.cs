// Stand-in for the Unity engine: uGUI (UnityEngine.UI), UnityEngine.EventSystems and UnityEngine.SceneManagement.
using System;
using System.Collections.Generic;

namespace UnityEngine.EventSystems
{
    public class UIBehaviour : MonoBehaviour { }
    public class BaseEventData { }
}

namespace UnityEngine.UI
{
    public class Graphic : UnityEngine.EventSystems.UIBehaviour
    {
        public Color color { get; set; } = Color.white;
        public RectTransform rectTransform { get { return (RectTransform)transform; } }
        /// <summary>
        /// In Unity a Graphic, or an Image with no sprite, gives the white texture; this stub gives
        /// null.
        /// </summary>
        public virtual Texture mainTexture { get { return null; } }
    }
    public class MaskableGraphic : Graphic { }

    public class Text : MaskableGraphic
    {
        public string text { get; set; } = "";
    }

    public class Image : MaskableGraphic
    {
        public Sprite sprite { get; set; }
        public override Texture mainTexture { get { return sprite == null ? null : sprite.texture; } }
    }

    public class Selectable : UnityEngine.EventSystems.UIBehaviour
    {
        public bool interactable { get; set; } = true;
    }

    public class Button : Selectable { }

    public class Slider : Selectable
    {
        float current;
        public float minValue { get; set; } = 0f;
        public float maxValue { get; set; } = 1f;
        /// <summary>
        /// Unlike Unity, changing minValue or maxValue here leaves value unclamped.
        /// </summary>
        public float value { get { return current; } set { current = value < minValue ? minValue : value > maxValue ? maxValue : value; } }
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name { get; internal set; }
    }

    public static class SceneManager
    {
        // Takes effect at the end of the current frame (or in the next frame when called between frames).
        public static void LoadScene(string sceneName) { Engine.pendingScene = sceneName; }
        public static AsyncOperation LoadSceneAsync(string sceneName)
        {
            var op = new AsyncOperation { scene = sceneName };
            Engine.asyncLoads.Add(op);
            return op;
        }
        public static Scene GetActiveScene() { return new Scene { name = Engine.sceneName }; }
    }
}
