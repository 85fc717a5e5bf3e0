// Stand-in for Managed DirectX 1.1 (Microsoft.DirectX.Direct3D.dll): a Direct3D device that accepts
// every call and draws nothing, its vertex buffers (which hold what is put in them), the vertex
// type, the enums and the exceptions. Only the members the program calls.
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Microsoft.DirectX.Direct3D
{
    public class GraphicsException : DirectXException
    {
        public GraphicsException() { }
        public GraphicsException(string message) : base(message) { }
    }

    public class DeviceLostException : GraphicsException { }

    public class DeviceNotResetException : GraphicsException { }

    public enum DeviceType { Hardware = 1 }

    [Flags]
    public enum CreateFlags { FpuPreserve = 0x2, HardwareVertexProcessing = 0x40 }

    public enum SwapEffect { Discard = 1 }

    public enum PresentInterval { Immediate = unchecked((int)0x80000000) }

    public enum DepthFormat { D24X8 = 77 }

    public enum Cull { None = 1 }

    public enum FillMode { Solid = 3 }

    public enum BlendOperation { Add = 1, Subtract = 2 }

    [Flags]
    public enum ClearFlags { Target = 1, ZBuffer = 2 }

    public enum PrimitiveType { PointList = 1, LineList = 2, LineStrip = 3 }

    [Flags]
    public enum LockFlags { None = 0, Discard = 0x2000 }

    [Flags]
    public enum Usage { Dynamic = 0x200 }

    public enum Pool { Default = 0 }

    [Flags]
    public enum VertexFormats { Position = 0x2, Diffuse = 0x40 }

    public class PresentParameters
    {
        public bool Windowed;
        public SwapEffect SwapEffect;
        public bool EnableAutoDepthStencil;
        public DepthFormat AutoDepthStencilFormat;
        public PresentInterval PresentationInterval;
        public int BackBufferWidth;
        public int BackBufferHeight;
    }

    public struct Viewport
    {
        public int X;
        public int Y;
        public int Width;
        public int Height;
        public float MinZ;
        public float MaxZ;
    }

    public sealed class Transforms
    {
        public Matrix World = Matrix.Identity;
        public Matrix World1 = Matrix.Identity;
        public Matrix View = Matrix.Identity;
        public Matrix Projection = Matrix.Identity;
    }

    public sealed class RenderStates
    {
        public FillMode FillMode;
        public Cull CullMode;
        public bool DitherEnable;
        public bool MultiSampleAntiAlias;
        public bool AlphaBlendEnable;
        public BlendOperation AlphaBlendOperation;
        public bool Lighting;
        public Color Ambient;
    }

    public static class CustomVertex
    {
        public struct PositionColored
        {
            public float X;
            public float Y;
            public float Z;
            public int Color;

            public PositionColored(float xvalue, float yvalue, float zvalue, int c)
            {
                X = xvalue;
                Y = yvalue;
                Z = zvalue;
                Color = c;
            }

            public Vector3 Position
            {
                get { return new Vector3(X, Y, Z); }
                set { X = value.X; Y = value.Y; Z = value.Z; }
            }

            public const VertexFormats Format = VertexFormats.Position | VertexFormats.Diffuse;
        }
    }

    /// <summary>
    /// The device on a render window. Its viewport follows the back buffer size; when the window
    /// changes size it raises DeviceResizing and, unless cancelled, resets itself as the real device
    /// does (DeviceLost, then DeviceReset).
    /// </summary>
    public class Device : IDisposable
    {
        private readonly Control renderWindow;
        private PresentParameters presentParams;
        private bool disposed;

        public Device(int adapter, DeviceType deviceType, Control renderWindow, CreateFlags behaviorFlags, params PresentParameters[] presentationParameters)
        {
            this.renderWindow = renderWindow;
            this.presentParams = presentationParameters[0];
            Transform = new Transforms();
            RenderState = new RenderStates();
            _setViewport();
            renderWindow.Resize += new EventHandler(_renderWindowResize);
        }

        public event EventHandler DeviceLost;
        public event EventHandler DeviceReset;
        public event CancelEventHandler DeviceResizing;

        public Transforms Transform { get; private set; }
        public RenderStates RenderState { get; private set; }
        public Viewport Viewport { get; set; }
        public VertexFormats VertexFormat { get; set; }

        public void TestCooperativeLevel()
        {
            // Throws only after Dispose and never throws DeviceNotResetException, whereas Direct3D
            // reports a lost device with DeviceLostException and one that is ready to reset with
            // DeviceNotResetException.
            if (disposed)
                throw new DeviceLostException();
        }

        /// <summary>
        /// BeginScene, EndScene, Present, Clear, SetStreamSource and DrawPrimitives do nothing
        /// here, unlike Direct3D, which renders the scene and shows the frame.
        /// </summary>
        public void BeginScene() { }

        public void EndScene() { }

        public void Present() { }

        public void Clear(ClearFlags flags, Color color, float zdepth, int stencil) { }

        public void SetStreamSource(int streamNumber, VertexBuffer streamData, int offsetInBytes) { }

        public void DrawPrimitives(PrimitiveType primitiveType, int startVertex, int primitiveCount) { }

        public void Reset(params PresentParameters[] presentationParameters)
        {
            presentParams = presentationParameters[0];
            if (DeviceLost != null)
                DeviceLost(this, EventArgs.Empty);
            _setViewport();
            if (DeviceReset != null)
                DeviceReset(this, EventArgs.Empty);
        }

        public void Dispose()
        {
            disposed = true;
            renderWindow.Resize -= new EventHandler(_renderWindowResize);
        }

        private void _renderWindowResize(object sender, EventArgs e)
        {
            CancelEventArgs args = new CancelEventArgs();
            if (DeviceResizing != null)
                DeviceResizing(this, args);
            if (!args.Cancel)
            {
                presentParams.BackBufferWidth = 0;
                presentParams.BackBufferHeight = 0;
                Reset(presentParams);
            }
        }

        // A back buffer size of zero takes the render window's client size.
        private void _setViewport()
        {
            Viewport v = new Viewport();
            v.Width = presentParams.BackBufferWidth > 0 ? presentParams.BackBufferWidth : renderWindow.ClientSize.Width;
            v.Height = presentParams.BackBufferHeight > 0 ? presentParams.BackBufferHeight : renderWindow.ClientSize.Height;
            v.MaxZ = 1f;
            Viewport = v;
        }
    }

    /// <summary>A vertex buffer: holds count vertices of the given type; Lock hands out that array.</summary>
    public class VertexBuffer : IDisposable
    {
        private readonly Array data;

        public VertexBuffer(Type typeVertexType, int numVerts, Device device, Usage usage, VertexFormats vertexFormat, Pool pool)
        {
            // Only the vertex type and count are used; the device, usage, format and pool are
            // ignored, and no Direct3D resource is created.
            data = Array.CreateInstance(typeVertexType, numVerts);
        }

        public bool Disposed { get; private set; }

        /// <summary>Copies the array into the buffer, lockAtOffset bytes in.</summary>
        public void SetData(object data, int lockAtOffset, LockFlags flags)
        {
            Array source = (Array)data;
            int start = lockAtOffset / System.Runtime.InteropServices.Marshal.SizeOf(this.data.GetType().GetElementType());
            Array.Copy(source, 0, this.data, start, Math.Min(source.Length, this.data.Length - start));
        }

        public Array Lock(int offsetToLockAt, LockFlags flags)
        {
            // The offset and flags are ignored and the whole backing array is returned, so writes
            // to it change the buffer at once, without Unlock, unlike Direct3D, which locks only
            // the range asked for.
            return data;
        }

        public void Unlock() { }

        public void Dispose()
        {
            Disposed = true;
        }
    }
}
