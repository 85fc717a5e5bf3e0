using System;

using static Mibedor.ICE.MFC.View3DX;

using Microsoft.DirectX;
using Microsoft.DirectX.Direct3D;

namespace Mibedor.ICE.MFC.Decorations.DXObjects
{
   internal abstract class Object3DX : I3DXObject
   {
      public abstract void Reset ();

      public abstract void Render (Device dev, Sprite sprite);

      // 
      // I3DXObject 
      // 

      public string Name
      {
         get { return name; }
      }

      public bool Enabled
      {
         get { return enabled; }
         set { enabled = value; }
      }

      public void MoveBy (float distX, float distY, float distZ)
      {
         vOrigin.X += distX;
         vOrigin.Y += distY;
         vOrigin.Z += distZ;

         _changeTransform ();
      }

      public void MoveTo (float posX, float posY, float posZ)
      {
         vOrigin.X = posX;
         vOrigin.Y = posY;
         vOrigin.Z = posZ;

         _changeTransform ();
      }

      public void MoveXBy (float dist)
      {
         vOrigin.X += dist;
         _changeTransform ();
      }

      public float PositionX
      {
         get { return vOrigin.X; }
         set { vOrigin.X = value; _changeTransform (); }
      }

      public void MoveYBy (float dist)
      {
         vOrigin.Y += dist;
         _changeTransform ();
      }

      public float PositionY
      {
         get { return vOrigin.Y; }
         set { vOrigin.Y = value; _changeTransform (); }
      }

      public void MoveZBy (float dist)
      {
         vOrigin.Z += dist;
         _changeTransform ();
      }

      public float PositionZ
      {
         get { return vOrigin.Z; }
         set { vOrigin.Z = value; _changeTransform (); }
      }

      public Vector3 Position
      {
         get { return vOrigin; }
      }

      /// <summary>
      /// The rotation members are virtual; an override must still end in _changeTransform, or
      /// Transform keeps the old angles.
      /// </summary>
      public virtual void RotateReset ()
      {
         attitudeX = attitudeY = attitudeZ = 0.0f;
         _changeTransform ();
      }

      public virtual void RotateBy (float thetaX, float thetaY, float thetaZ)
      {
         attitudeX += thetaX;
         attitudeY += thetaY;
         attitudeZ += thetaZ;
         _changeTransform ();
      }

      public virtual void RotateTo (float thetaX, float thetaY, float thetaZ)
      {
         attitudeX = thetaX;
         attitudeY = thetaY;
         attitudeZ = thetaZ;
         _changeTransform ();
      }

      public virtual void RotateXBy (float degrees)
      {
         attitudeX += degrees;
         _changeTransform ();
      }

      public virtual float RotationX
      {
         get { return attitudeX; }
         set { attitudeX = value; _changeTransform (); }
      }

      public virtual void RotateYBy (float degrees)
      {
         attitudeY += degrees;
         _changeTransform ();
      }

      public virtual float RotationY
      {
         get { return attitudeY; }
         set { attitudeY = value; _changeTransform (); }
      }

      public virtual void RotateZBy (float degrees)
      {
         attitudeZ += degrees;
         _changeTransform ();
      }

      public virtual float RotationZ
      {
         get { return attitudeZ; }
         set { attitudeZ = value; _changeTransform (); }
      }

      /// <summary>
      /// Factors are added, not multiplied: ScaleBy(0.5f, 0) on a scale of 1 gives 1.5 in X.
      /// </summary>
      public void ScaleBy (float factorX, float factorY)
      {
         scaleX += factorX;
         scaleY += factorY;
         _changeTransform ();
      }

      public void ScaleTo (float factorX, float factorY)
      {
         scaleX = factorX;
         scaleY = factorY;
         _changeTransform ();
      }

      public void ScaleXBy (float factor)
      {
         scaleX += factor;
         _changeTransform ();
      }

      public float ScaleX
      {
         get { return scaleX; }
         set { scaleX = value; _changeTransform (); }
      }

      public void ScaleYBy (float factor)
      {
         scaleY += factor;
         _changeTransform ();
      }

      public float ScaleY
      {
         get { return scaleY; }
         set { scaleY = value; _changeTransform (); }
      }

      public I3DXContext Context
      {
         get { return context; }
      }

      public Vector3 LeftTopFront
      {
         get { return leftTopFront; }
      }

      public Vector3 RightTopFront
      {
         get { return rightTopFront; }
      }

      public Vector3 RightBottomFront
      {
         get { return rightBottomFront; }
      }

      public Vector3 LeftBottomFront
      {
         get { return leftBottomFront; }
      }

      public Vector3 LeftTopBack
      {
         get { return leftTopBack; }
      }

      public Vector3 RightTopBack
      {
         get { return rightTopBack; }
      }

      public Vector3 RightBottomBack
      {
         get { return rightBottomBack; }
      }

      public Vector3 LeftBottomBack
      {
         get { return leftBottomBack; }
      }

      public Matrix Transform
      {
         get { return mTransform; }
      }

      /// <summary>
      /// Pi over 180; 90 degrees becomes about 1.5708 radians.
      /// </summary>
      protected const float D2R = 0.017453292f;       // degrees to radians

      private string name;                 // name of the object
      protected bool enabled = true;       // indicates whether render is called
      protected I3DXContext context;       // the context - the viewer will hold this
      protected Vector3 vOrigin;           // position   - relative to context
      /// <summary>
      /// Width, height and depth are stored only; the transform built here does not use them.
      /// </summary>
      protected float depth;               // depth of cuboid is a vector length
      protected float width;               // width of cuboid is a vector length
      protected float height;              // height of cuboid is a vector length
      protected float attitudeX;           // pitch
      protected float attitudeY;           // yaw
      protected float attitudeZ;           // roll
      protected float scaleX = 1.0f;
      protected float scaleY = 1.0f;

      protected Matrix mRotation;          // most ojects will have a single rotation
      protected Matrix mTransform;         // rotation combined with origin

      // 
      // Vertex positions for the trapezoid   3-----0--x/L
      //                                     /     /
      //                                    2-----1
      //  

      protected Vector3 leftTopFront;      // position of 3D Trap vertices in CartesianSpaceX
      protected Vector3 rightTopFront;
      protected Vector3 rightBottomFront;
      protected Vector3 leftBottomFront;

      protected Vector3 leftTopBack;
      protected Vector3 rightTopBack;
      protected Vector3 rightBottomBack;
      protected Vector3 leftBottomBack;

      /// <summary>
      /// This calls the virtual _changeTransform, so an override in a derived class runs before
      /// that class's own constructor body has set its fields.
      /// </summary>
      public Object3DX (I3DXContext ctx, string pName, float x, float y, float z, float w, float h, float d)
      {
         context = ctx;
         name = pName;
         vOrigin.X = x;
         vOrigin.Y = y;
         vOrigin.Z = z; // position - relative to context
         width = w;     // length of local axis
         height = h;    // length of local axis
         depth = d;     // length of local axis

         _changeTransform ();
      }

      /// <summary>
      /// The shape takes the owner's context, so x, y and z are relative to that context, not to
      /// the owner; owner must be non-null.
      /// </summary>
      public Object3DX (Object3DX owner, string pName, float x, float y, float z, float w, float h, float d)
      {
         context = owner.context;
         name = pName;
         vOrigin.X = x;
         vOrigin.Y = y;
         vOrigin.Z = z; // position - relative to context
         width = w;     // length of local axis
         height = h;    // length of local axis
         depth = d;     // length of local axis

         _changeTransform ();
      }

      /// <summary>
      /// Adds or subtracts a single turn, so results land in 0–360 only for inputs from -360 up to
      /// but not including 720: -30 gives 330 and 400 gives 40.
      /// </summary>
      protected static float _wrapAngle (float degrees)
      {
         // A non-finite angle resets to zero rather than carrying NaN into the rotation matrix.
         if (Single.IsInfinity (degrees) || Single.IsNaN (degrees)) return 0.0f;
         else
         {
            if (degrees < 0.0f) degrees += 360.0f;
            else if (degrees >= 360.0f) degrees -= 360.0f;

            return degrees;
         }
      }

      /// <summary>
      /// Every mutator ends here, so Transform always matches the stored position, angles and
      /// scale, and any new setter must call it too. Angles map as yaw from Y, pitch from X and
      /// roll from Z, each scaled by D2R. With row vectors a point is scaled first, leaving Z at
      /// 1, then rotated about the object's own origin, and translated last.
      /// </summary>
      protected virtual void _changeTransform ()
      {
         // Wrapped before the matrix is built, so the Rotation getters also return the 0–360
         // value.
         attitudeX = _wrapAngle (attitudeX);
         attitudeY = _wrapAngle (attitudeY);
         attitudeZ = _wrapAngle (attitudeZ);

         // Build combined rotations

         mRotation = Matrix.RotationYawPitchRoll (D2R * attitudeY, D2R * attitudeX, D2R * attitudeZ);

         // Build combined transforms. Remember DirectX uses row vectors (Point x Matrix), so order
         // of concatenation is in order of application.

         mTransform = Matrix.Scaling (scaleX, scaleY, 1.0f) * mRotation * Matrix.Translation (vOrigin);
      } // changeTransform
   } // Object3DX
} // Mibedor.ICE.MFC.Decorations.DXObjects
