/*
 * Drives Direct3D 11 for a window: it creates a hardware device and a swap chain for the handle,
 * then replaces the swap chain with one whose sample count is the largest the device supports up
 * to the requested level. It then builds a render target view and a depth view of matching size
 * and sample description, binds them and sets the viewport. For each frame MakeCurrent clears both
 * views and SwapBuffers presents. A resize or a change of MSAA releases the views, resizes or
 * rebuilds the swap chain and creates them again, so the views, swap chain and device share one
 * lifetime that Dispose ends.
 */
using System;
using SharpDX.Direct3D11;
using SharpDX.DXGI;
using Device = SharpDX.Direct3D11.Device;

namespace Presentation.Winforms.GraphicPanel
{
    public class DxContext : Context
    {
        private Texture2D backBuffer;
        private RenderTargetView renderView;
        private Texture2D depthBuffer;
        private DepthStencilView depthView;

        private Device device;  

        public Device Device
        {
            get { return device; }
        }

        public DeviceContext DeviceContext
        {
            get; private set;
        }
        /// <summary>
        /// Requested level only; the device may run with fewer samples, which pixelCount and
        /// pixelQuality hold.
        /// </summary>
        private AALevel mMSAA;
        public AALevel MSAA 
        {
            get { return mMSAA; }
            set
            {
                // Setting the same value does nothing. A change rebuilds the swap chain with the
                // new sample description, then the views and depth buffer so their sample count
                // matches it.
                if (mMSAA != value)
                {
                    mMSAA = value;
                    UpdateMSAA();
                    UpdateSizeDependantRessources();
                }
            }
        }


        public DxContext(IntPtr hwnd, int width, int height)
            : this(hwnd, width, height, AALevel.x8)
        {
            
        }

        /// <summary>
        /// Sample count and quality used by the swap chain and depth buffer, as chosen by
        /// setPixelCount; 1 and 0 mean no multisampling.
        /// </summary>
        private int pixelCount = 1;
        private int pixelQuality;
        private SwapChain swapChain;
        
        public DxContext(IntPtr hwnd, int width, int height, AALevel msaa)
            : base(hwnd, width, height)
        {
            mMSAA = msaa;

            // This first swap chain has one sample and the unclamped width and height; UpdateMSAA
            // replaces it once the device exists.
            SwapChainDescription description = new SwapChainDescription()
            {
                BufferCount = 1,
                ModeDescription = new ModeDescription(width, height, new Rational(60, 1), Format.R8G8B8A8_UNorm),
                IsWindowed = true,
                OutputHandle = hwnd,
                SampleDescription = new SampleDescription(1, 0),
                SwapEffect = SwapEffect.Discard,
                Usage = Usage.RenderTargetOutput
            };

            // As with OpenGL, a failure to set up Direct3D (no device, no d3d11 as under Mono)
            // leaves IsLoaded false instead of throwing to the caller.
            try
            {
                // Create Device and DeviceContext
                Device.CreateWithSwapChain(SharpDX.Direct3D.DriverType.Hardware, DeviceCreationFlags.None, description, out device, out swapChain);
                DeviceContext = Device.ImmediateContext;

                // Must follow device creation because it queries Device, and must precede
                // CreateSizeDependantResources so the views are built on the multisampled swap
                // chain.
                UpdateMSAA();

                // ignore all windows events
                var factory = swapChain.GetParent<Factory>();
                // IgnoreAll keeps DXGI from acting on the window's messages, such as Alt+Enter
                // fullscreen switching.
                factory.MakeWindowAssociation(hwnd, WindowAssociationFlags.IgnoreAll);
                factory.Dispose();

                CreateSizeDependantResources();
            }
            catch (Exception)
            {
                loaded = false;
            }
        }
        public override void Dispose()
        {
            // Only a context that was set up holds Direct3D objects.
            if (!IsLoaded)
            {
                return;
            }
            // The views go before the swap chain and device. ClearState then drops the pipeline
            // bindings, and Flush submits pending commands before the device is released.
            depthView.Dispose();
            renderView.Dispose();
            swapChain.Dispose();
            DeviceContext.ClearState();
            DeviceContext.Flush();
            
            device.Dispose();
        }
        /// <summary>
        /// Builds the render target view on back buffer 0 and a depth-stencil view of the same
        /// size, binds both to the output merger and sets a full-size viewport. Direct3D will not
        /// bind a depth view whose sample count differs from the render target's, so the depth
        /// buffer takes pixelCount and pixelQuality.
        /// </summary>
        private void CreateSizeDependantResources()
        {
            //------- Backbuffer and render target view
            backBuffer = Texture2D.FromSwapChain<Texture2D>(swapChain, 0);
            renderView = new RenderTargetView(device, backBuffer);
            backBuffer.Dispose(); // View keeps a reference

            //------- Depthbuffer
            depthBuffer = new Texture2D(device,
                            new Texture2DDescription()
                            {
                                Format = Format.D32_Float_S8X24_UInt,
                                ArraySize = 1,
                                MipLevels = 1,
                                Width = mWidth,
                                Height = mHeight,
                                SampleDescription = new SampleDescription(pixelCount, pixelQuality),
                                Usage = ResourceUsage.Default,
                                BindFlags = BindFlags.DepthStencil,
                                CpuAccessFlags = CpuAccessFlags.None,
                                OptionFlags = ResourceOptionFlags.None
                            });

            depthView = new DepthStencilView(device, depthBuffer);
            depthBuffer.Dispose(); // View keeps a reference

            // Set render targets and depth stencil target
            DeviceContext.OutputMerger.SetTargets(depthView, renderView);

            // Setup the viewport 
            DeviceContext.Rasterizer.SetViewport(0, 0, mWidth, mHeight);
        }
        /// <summary>
        /// ResizeBuffers fails while views on the back buffer are alive, so the targets are unbound
        /// and both views released first. Buffer count, format and flags are taken from the current
        /// description, and only the size changes to mWidth by mHeight.
        /// </summary>
        private void UpdateSizeDependantRessources()
        {
            {
                // Remove references from the pipeline
                DeviceContext.OutputMerger.ResetTargets();

                // --- Dispose and EMPTY buffers for rebuild
                renderView.Dispose();
                depthView.Dispose();

                // Resize the backbuffer
                swapChain.ResizeBuffers(swapChain.Description.BufferCount, mWidth, mHeight, swapChain.Description.ModeDescription.Format, swapChain.Description.Flags);

                CreateSizeDependantResources();
            }
        }
        public override void Resize(object sender)
        {
            base.Resize(sender);
            UpdateSizeDependantRessources();
        }

        /// <summary>
        /// Only clears: the bound render target to the background color and the depth buffer to 1,
        /// the far value. The stencil value 0 is unused because only the Depth flag is given.
        /// </summary>
        public override void MakeCurrent()
        {
            // Clear the depth and render buffers using the provided clear color
            DeviceContext.ClearDepthStencilView(depthView, DepthStencilClearFlags.Depth, 1f, 0);
            DeviceContext.ClearRenderTargetView(renderView, new SharpDX.Mathematics.Interop.RawColor4(r, g, b, 1f));
        }
        public override void  SwapBuffers()
        {
            // Present the frame to the user.  
            swapChain.Present(0, PresentFlags.None);
        }



        #region MSAA
        /// <summary>
        /// Halves the requested sample count until the device reports a nonzero number of quality
        /// levels for R8G8B8A8_UNorm, then takes the highest quality index. Example: 8 requested, 0
        /// levels at 8 and 3 at 4 gives pixelCount 4 and pixelQuality 2. Once the count reaches 1
        /// or below, which includes a request of 0 or 1, it settles on 1 sample at quality 0.
        /// </summary>
        private void setPixelCount()
        {
            int quality = 0;
            int tPixelCount = (int)mMSAA;
            while (quality == 0)
            {
                quality = Device.CheckMultisampleQualityLevels(Format.R8G8B8A8_UNorm, tPixelCount);
                if (quality == 0)
                    tPixelCount /= 2;
                if (tPixelCount <= 1)
                {
                    pixelCount = 1;
                    pixelQuality = 0;
                    return;
                }
            }

            pixelCount = tPixelCount;
            pixelQuality = quality - 1;
        }
        /// <summary>
        /// Disposes the swap chain and creates one from the current size and the sample description
        /// that setPixelCount chose. Views on the old back buffer are not rebuilt here, so callers
        /// follow with CreateSizeDependantResources or UpdateSizeDependantRessources.
        /// </summary>
        private void UpdateMSAA()
        {
            setPixelCount();

            SwapChainDescription sCD = new SwapChainDescription()
            {
                BufferCount = 1,
                ModeDescription = new ModeDescription(mWidth, mHeight, new Rational(60, 1), Format.R8G8B8A8_UNorm),
                IsWindowed = true,
                OutputHandle = mHWND,
                SampleDescription = new SampleDescription(pixelCount, pixelQuality),
                SwapEffect = SwapEffect.Discard,
                Usage = Usage.RenderTargetOutput
            };
            swapChain.Dispose();

            var factory = new Factory1();
            swapChain = new SwapChain(factory, Device, sCD);
            factory.Dispose();
        }


        #endregion
    }
}
