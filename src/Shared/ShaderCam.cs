/*
 * Renders a child camera into a screen-sized RenderTexture and hands that texture to renderers
 * through a shared MaterialPropertyBlock. ShaderCamMaterial components subscribe to onNewTexture
 * and apply the block when they are enabled.
 */
using System;
using UnityEngine;

namespace BeastBreaker.Effects
{
    public class ShaderCam : VoSingleton<ShaderCam>
    {
        public Camera cam { get; private set; }
        public Camera parentCam { get; private set; }
        public MaterialPropertyBlock matBlock { get; private set; }

        public Action onNewTexture;

        public RenderTexture renderTex
        {
            get
            {
                return cam.targetTexture;
            }
        }

        public override void Awake()
        {

            base.Awake();
            cam = GetComponent<Camera>();
            // The parent object must carry a Camera. Its field of view is copied every frame.
            parentCam = transform.parent.GetComponent<Camera>();
            InitializeRenderTexture();
        }

        void Update()
        {
            cam.fieldOfView = parentCam.fieldOfView;
        }

        void InitializeRenderTexture()
        {
            if (cam.targetTexture != null) cam.targetTexture.Release();

            // Uses the screen size at Awake with a 24-bit depth buffer.
            cam.targetTexture = new RenderTexture(Screen.width, Screen.height, 24);
            onNewTexture?.Invoke();

            matBlock = new MaterialPropertyBlock();
            // The texture is exposed to shaders under the property name "RenderTex".
            matBlock.SetTexture("RenderTex", renderTex);
        }
    }

    /// <summary>
    /// Applies the ShaderCam property block to this renderer. It turns itself off if no ShaderCam
    /// exists when it is enabled.
    /// </summary>
    [RequireComponent(typeof(Renderer))]
    public class ShaderCamMaterial : MonoBehaviour
    {
        void OnEnable()
        {
            var shaderCam = ShaderCam.I;
            if (shaderCam == null)
            {
                enabled = false;
                return;
            }

            shaderCam.onNewTexture += UpdateShaderTexture;
            UpdateShaderTexture();
        }

        void OnDisable()
        {
            var shaderCam = ShaderCam.I;
            if (shaderCam == null) return;

            // Unsubscribing keeps a disabled or destroyed renderer from being called on the next
            // texture change.
            shaderCam.onNewTexture -= UpdateShaderTexture;
        }

        void UpdateShaderTexture()
        {
            GetComponent<Renderer>().SetPropertyBlock(ShaderCam.I.matBlock);
        }
    }
}
