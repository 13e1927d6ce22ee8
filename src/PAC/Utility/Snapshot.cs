/*
 * Captures one camera frame into a texture, can resize it, and writes it as a PNG in the save
 * folder. Take must run before Scale or Save, because both use the texture it creates. Cleanup
 * destroys that texture. Scale calls Cleanup on the old texture before swapping in the new one.
 */
using System.IO;
using PAC.Save;
using UnityEngine;

namespace PAC.Utility
{
    /// <summary>
    /// A picture of what a camera renders, scaled and written as a PNG next to the saves.
    /// </summary>
    public class Snapshot
    {
        private readonly Camera m_camera;
        private Texture2D m_texture;

        public Snapshot(Camera camera)
        {
            m_camera = camera;
        }

        public void Take(int width, int height, TextureFormat format)
        {
            RenderTexture target = RenderTexture.GetTemporary(width, height, 24);
            // The camera's own target is saved and restored right after rendering, so it goes on
            // drawing where it did before.
            RenderTexture oldTarget = m_camera.targetTexture;
            m_camera.targetTexture = target;
            m_camera.Render();
            m_camera.targetTexture = oldTarget;
            // ReadPixels copies from the active render texture, so the temporary target is made
            // active first and cleared afterwards.
            RenderTexture.active = target;
            m_texture = new Texture2D(width, height, format, false);
            m_texture.ReadPixels(new Rect(0f, 0f, width, height), 0, 0);
            m_texture.Apply();
            RenderTexture.active = null;
            RenderTexture.ReleaseTemporary(target);
        }

        /// <summary>
        /// Resizes the picture by the factor, taking the nearest pixel.
        /// </summary>
        public void Scale(float factor)
        {
            int width = Mathf.RoundToInt(m_texture.width * factor);
            int height = Mathf.RoundToInt(m_texture.height * factor);
            Texture2D scaled = new Texture2D(width, height, m_texture.format, false);
            for (int y = 0; y < height; y++)
            {
                for (int x = 0; x < width; x++)
                {
                    // Each destination pixel reads the source at x/factor, truncated. With factor
                    // 0.5, x 3 reads source x 6; with factor 2, x 3 reads source x 1.
                    scaled.SetPixel(x, y, m_texture.GetPixel((int)(x / factor), (int)(y / factor)));
                }
            }
            scaled.Apply();
            Cleanup();
            m_texture = scaled;
        }

        public void Save(string saveID)
        {
            // Creates the save folder if needed, so the write below does not fail on a fresh
            // install.
            Directory.CreateDirectory(SaveManager.Instance.SavePath);
            File.WriteAllBytes(Path.Combine(SaveManager.Instance.SavePath, saveID + ".png"), m_texture.EncodeToPNG());
        }

        public void Cleanup()
        {
            UnityEngine.Object.Destroy(m_texture);
            m_texture = null;
        }
    }
}
