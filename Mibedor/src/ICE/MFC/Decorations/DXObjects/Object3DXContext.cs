/*
 * Acts as both the camera and the container of the objects drawn in one View3DX. It keeps a camera
 * position and rotation in degrees, and from these builds a view matrix, an orthographic
 * projection whose width grows with camera Z, and six clip planes with a flat view region taken
 * from them. Every camera change recomputes view or projection first and the frustum last, because
 * the planes come from their product. Rotation calls on the context update its own attitude and
 * are then passed on to each object in the list. Render sets the device's view and projection
 * before asking each enabled object to draw.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using Microsoft.DirectX;
using Microsoft.DirectX.Direct3D;

namespace Mibedor.ICE.MFC.Decorations.DXObjects
{
	//============================================================================
	    // Class Name:  Object3DXContext
	    // Parent Class: Object3DX
	//----------------------------------------------------------
	// DESCRIPTION: The camera and view context holding the 3D objects
	//----------------------------------------------------------
	internal class Object3DXContext : Object3DX, View3DX.I3DXContext
	{
		//============================================================================
		// Constructor Functions
		//============================================================================
		public Object3DXContext(string pName, View3DX pViewer) :
			base((View3DX.I3DXContext)null, pName, 0.0f, 0.0f, 0.0f, 10000.0f, 10000.0f, 10000.0f)
		{
			viewer = pViewer;
			// The camera starts 100 units up Z; the projection width equals this Z, so the first
			// view spans 100 units.
			cameraPos.Z = 100.0f;

			// Order matters: rotation and position build the view matrix, projection comes next,
			// and the frustum needs both.
			_updateRotation();
			_updatePosition();
			_updateProjection();
			_updateFrustum();
		}

		//============================================================================
		// Overriden from Object3DX, objects don't move, this does!
		//============================================================================
		protected override void _changeTransform()
		{
			// Angles are wrapped before use so repeated RotateBy calls stay within the range
			// _wrapAngle keeps.
			attitudeX = Object3DX._wrapAngle(attitudeX);
			attitudeY = Object3DX._wrapAngle(attitudeY);
			attitudeZ = Object3DX._wrapAngle(attitudeZ);

			mRotation = Matrix.RotationYawPitchRoll(D2R * attitudeY, D2R * attitudeX, D2R * attitudeZ);

			// The context's scale goes into mTransform, and _updateProjection premultiplies that
			// into the projection, so scaling the context scales the whole view rather than any
			// one object.
			mTransform = Matrix.Scaling(scaleX, scaleY, 1.0f);

			// The projection and frustum are rebuilt here because mTransform is part of the
			// projection.
			_updateProjection();
			_updateFrustum();
		}

		//============================================================================
		// Virtual, no movement.
		//============================================================================
		public virtual void ObjectMoveTo(Point location)
		{
		}

		//============================================================================
		// Read Only device
		//============================================================================
		public Device Device
		{
			get { return viewer.device; }
		}

		public Sprite Sprite
		{
			get { return viewer.sprite; }
		}

		/// <summary>
		/// Stored only; nothing in this class reads it.
		/// </summary>
		public View3DX.E3DLayoputMode LayoutMode { get; set; }
		//============================================================================
		// Camera Position Functions
		//============================================================================
		public void CameraMoveBy(float distX, float distY, float distZ)
		{
			_cameraMoveBy(distX, distY, distZ);
		}
		public void CameraMoveTo(float posX, float posY, float posZ)
		{
			_cameraMoveTo(posX, posY, posZ);
		}
		public void CameraMoveXBy(float dist)
		{
			_cameraMoveBy(dist, 0.0f, 0.0f);
		}
		public float CameraPositionX
		{
			get { return cameraPos.X; }
			// Each setter goes through _cameraMoveTo, so the matrices, the frustum and
			// OnCameraMoved stay in step with the new value.
			set { _cameraMoveTo(value, cameraPos.Y, cameraPos.Z); }
		}
		public void CameraMoveYBy(float dist)
		{
			_cameraMoveBy(0.0f, dist, 0.0f);
		}
		public float CameraPositionY
		{
			get { return cameraPos.Y; }
			set { _cameraMoveTo(cameraPos.X, value, cameraPos.Z); }
		}
		public void CameraMoveZBy(float dist)
		{
			_cameraMoveBy(0.0f, 0.0f, dist);
		}
		public float CameraPositionZ
		{
			get { return cameraPos.Z; }
			set { _cameraMoveTo(cameraPos.X, cameraPos.Y, value); }
		}

		//============================================================================
		// Camera Rotation
		//============================================================================
		public void CameraRotateReset()
		{
			// Camera angles are in degrees; zeroing them leaves only the look-at view.
			cameraRX = cameraRY = cameraRZ = 0.0f;
			_updateRotation();
			_updateFrustum();
		}
		public void CameraRotateBy(float thetaX, float thetaY, float thetaZ)
		{
				// Accumulated angles may go past a full turn; _updateRotation wraps them before
				// building the matrix.
				cameraRX += thetaX;
				cameraRY += thetaY;
			cameraRZ += thetaZ;
			_updateRotation();
			_updateFrustum();
		}
		public void CameraRotateTo(float thetaX, float thetaY, float thetaZ)
		{
				cameraRX = thetaX;
				cameraRY = thetaY;
			cameraRZ = thetaZ;
			_updateRotation();
			_updateFrustum();
		}
		public void CameraRotateXBy(float degrees)
		{
				cameraRX += degrees;
			_updateRotation();
			_updateFrustum();
		}
		public float CameraRotationX
		{
				get { return cameraRX; }
			set 
			{ 
					cameraRX = value;
				_updateRotation();
				_updateFrustum();
			}
		}
		public void CameraRotateYBy(float degrees)
		{
				cameraRY += degrees;
			_updateRotation();
			_updateFrustum();
		}
		public float CameraRotationY
		{
				get { return cameraRY; }
			set 
			{ 
					cameraRY = value;
				_updateRotation();
				_updateFrustum();
			}
		}
		public void CameraRotateZBy(float degrees)
		{
			cameraRZ += degrees;
			_updateRotation();
			_updateFrustum();
		}
		public float CameraRotationZ
		{
			get { return cameraRZ; }
			set
			{
				cameraRZ = value;
				_updateRotation();
				_updateFrustum();
			}
		}

		public View3DX Viewer
		{
			get { return viewer; }
		}

		/// <summary>
		/// Keeps the world point under pixel (x, y) fixed while zooming: it takes that point,
		/// raises camera Z (which widens the orthographic view), takes the point again, and moves
		/// the camera by the difference. E.g. if the point was at world X 10 and after the zoom
		/// maps to 12, the camera X moves by -2.
		/// </summary>
		public virtual void CameraZoomOnPoint(int x, int y, float zoomFactor)
		{
			// X doesn't not affect Z so we can easily calculate it
			Vector3 newZ = new Vector3(0, 0, zoomFactor);

			// Sampled before Z changes so the old and new positions of the same pixel can be
			// compared.
			Vector3 oldX = ConvertScreenToWorld(x, y);
			cameraPos.Z += newZ.Z;
			// Only the projection depends on Z, so that is all that needs rebuilding before the
			// second sample.
			_updateProjection();
			Vector3 newX = ConvertScreenToWorld(x, y);
			oldX.Subtract(newX);

			cameraPos.X += oldX.X;
			cameraPos.Y += oldX.Y;

			_updatePosition();
			_updateFrustum();
			OnCameraMoved();
		}

		public virtual void CameraZoomToArea(Rectangle area)
		{
		}

		/// <summary>
		/// Centres the camera in X and Y but keeps its Z, then clears both the object rotation
		/// (passed on to every object) and the camera rotation.
		/// </summary>
		public virtual void CameraZoomAll()
		{
			cameraPos.X = 0.0f;
			cameraPos.Y = 0.0f;
			_updatePosition();

			RotateReset();
			CameraRotateReset();
		}
		public virtual void CameraZoomBestFit()
		{
		}

		public virtual void OnCameraMoved()
		{
		}

		//============================================================================
		// Resize The Viewing Area
		//============================================================================
		public void Resize(int width, int height)
		{
			// Sizes of 20 pixels or less and sizes equal to the last ones are ignored, so repeated
			// resize events do not reset device resources.
			if (width > 20 && height > 20)
			{
				if (width != oldWidth || height != oldHeight)
				{
					// These sizes feed xFactor and yFactor in _updateProjection, so they must be
					// stored before it runs.
					oldWidth = width;
					oldHeight = height;

					// Both ratios are forced to 1, so the projection is square, Z units wide,
					// whatever the window's shape.
					aspectRatioW = 1.0f;
					aspectRatioH = 1.0f;

					_updateProjection();
					_updateFrustum();

					// Makes every object drop its device resources so they are rebuilt on the next
					// render.
					Reset();
				}
			}
		}
		//============================================================================
		// VIEW PROPERTIES
		//============================================================================
		public View3DX.RegionF ViewRegion
		{
			get { return viewRegion; }
		}
		public virtual View3DX.LeftMouseAction DragType
		{
			// By default a left drag moves the camera; subclasses may override this.
			get { return View3DX.LeftMouseAction.MoveCamera; }
		}

		//============================================================================
		// Work with objects in VIEW
		//============================================================================
		public void AddObject(View3DX.I3DXObject iObj)
		{
			// Null is ignored and duplicates are allowed; list order is the draw order.
			if (iObj != null)
				objects.Add(iObj);
		}
		public void RemoveObject(View3DX.I3DXObject iObj)
		{
			if (iObj != null)
			{
				// Removes only the first entry equal to iObj by reference; any duplicates stay.
				for (int ii = 0; ii < objects.Count; ii++)
				{
					if (iObj == objects[ii])
					{
						objects.RemoveAt(ii);
						return;
					}
				}
			}
		}

		//============================================================================
		// MOUSE HANDLING FCTS
		//============================================================================
		public Control ViewArea
		{
			// The viewer itself is returned as the control to take mouse input.
			get { return viewer; }
		}
		/// <summary>
		/// The default handlers do nothing and return false; subclasses override them.
		/// </summary>
		public virtual bool MouseDown(Device dev, MouseEventArgs e)
		{
			return false;
		}
		public virtual bool MouseMove(Device dev, MouseEventArgs e)
		{
			return false;
		}
		public virtual bool MouseLeave(Device dev, EventArgs e)
		{
			return false;
		}
		public virtual bool MouseHover(Device dev, Point point)
		{
			return false;
		}
		public virtual bool MouseUp(Device dev, Point point)
		{
			return false;
		}

		//============================================================================
		// FLYIN ACTION FCT
		//============================================================================
		public virtual bool HasFlyIn(View3DX.E3DXFlyIn flyinType)
		{
			// No fly-in types are offered by default.
			return false;
		}
		public virtual void ShowFlyInMenu(View3DX.E3DXFlyIn flyinType)
		{
		}
		public virtual void HideFlyIns()
		{
		}

		//============================================================================
		// Function Name: IsInFrustum
		// 
		// Description: Called to determine if a point is in the Camera's view. This
		//  . is basically used for clipping.
		//============================================================================
		public bool IsInFrustum(Vector3 coord)
		{
			// Left clipping frustum plane
			if (pFrustumLeft.Dot(coord) < 0) return false;

			// Right clipping frustum plane
			if (pFrustumRight.Dot(coord) < 0) return false;

			// Top clipping frustum plane
			if (pFrustumTop.Dot(coord) < 0) return false;

			// Bottom clipping frustum plane
			if (pFrustumBottom.Dot(coord) < 0) return false;

			// Far clipping frustum plane
			if (pFrustumFar.Dot(coord) < 0) return false;

			// Near clipping frustum plane
			if (pFrustumNear.Dot(coord) < 0) return false;

			// A point is inside only if it is on the inner side of all six planes from
			// _updateFrustum; a point exactly on a plane (dot of 0) counts as inside.
			return true; // in frustum
		}

		//============================================================================
		// RENDER
		//============================================================================
		public virtual void Render()
		{
			// Drawing goes through the viewer, which is handed this context to use.
			viewer.Render(this);
		}

		//============================================================================
		// Object Rotation, passed on to every object in the view
		//============================================================================
		public override void RotateReset()
		{
			// Each rotation call updates the context first and then repeats the same call on each
			// object, so objects turn together with the context.
			base.RotateReset();
			for (int ii = 0; ii < objects.Count; ii++)
				objects[ii].RotateReset();
		}
		public override void RotateBy(float thetaX, float thetaY, float thetaZ)
		{
			base.RotateBy(thetaX, thetaY, thetaZ);
			for (int ii = 0; ii < objects.Count; ii++)
				objects[ii].RotateBy(thetaX, thetaY, thetaZ);
		}
		public override void RotateTo(float thetaX, float thetaY, float thetaZ)
		{
			base.RotateTo(thetaX, thetaY, thetaZ);
			for (int ii = 0; ii < objects.Count; ii++)
				objects[ii].RotateTo(thetaX, thetaY, thetaZ);
		}
		public override void RotateXBy(float degrees)
		{
			base.RotateXBy(degrees);
			for (int ii = 0; ii < objects.Count; ii++)
				objects[ii].RotateXBy(degrees);
		}
		public override float RotationX
		{
			get { return base.RotationX; }
			set
			{
				base.RotationX = value;
				for (int ii = 0; ii < objects.Count; ii++)
					objects[ii].RotationX = value;
			}
		}
		public override void RotateYBy(float degrees)
		{
			base.RotateYBy(degrees);
			for (int ii = 0; ii < objects.Count; ii++)
				objects[ii].RotateYBy(degrees);
		}
		public override float RotationY
		{
			get { return base.RotationY; }
			set
			{
				base.RotationY = value;
				for (int ii = 0; ii < objects.Count; ii++)
					objects[ii].RotationY = value;
			}
		}
		public override void RotateZBy(float degrees)
		{
			base.RotateZBy(degrees);
			for (int ii = 0; ii < objects.Count; ii++)
				objects[ii].RotateZBy(degrees);
		}
		public override float RotationZ
		{
			get { return base.RotationZ; }
			set
			{
				base.RotationZ = value;
				for (int ii = 0; ii < objects.Count; ii++)
					objects[ii].RotationZ = value;
			}
		}

		/// <summary>
		/// Exposes the rotation built from the context's attitude in _changeTransform, not the
		/// camera rotation.
		/// </summary>
		public Matrix MRotation
		{
			get { return mRotation; }
		}

		//============================================================================
		// Name: Reset
		// 
		// Description: Reset the resources of every object in the view
		//============================================================================
		public override void Reset()
		{
			// The context owns no device resources of its own, so it only passes the reset on.
			for (int ii = 0; ii < objects.Count; ii++)
				objects[ii].Reset();
		}

		//============================================================================
		// Name: Render
		// 
		// Description: Set up the camera and render every enabled object
		//============================================================================
		public override void Render(Device dev, Sprite sprite)
		{
			// View and projection are set once here; each object then sets only its world matrix.
			dev.Transform.View = mCameraView;
			dev.Transform.Projection = mCameraProjection;
			for (int ii = 0; ii < objects.Count; ii++)
			{
				// Disabled objects are skipped but stay in the list.
				if (objects[ii].Enabled)
					objects[ii].Render(dev, sprite);
			}
		}

		private void _cameraMoveTo(float posX, float posY, float posZ)
		{
			// A change in X or Y moves the look-at point, so only the view matrix is rebuilt.
			if (posX != cameraPos.X || posY != cameraPos.Y)
			{
				cameraPos.X = posX;
				cameraPos.Y = posY;
				_updatePosition();
			}
			// A change in Z changes the width of the orthographic view, so the projection is
			// rebuilt.
			if (posZ != cameraPos.Z)
			{
				cameraPos.Z = posZ;
				_updateProjection();
			}
			// The frustum and the OnCameraMoved callback run on every call, even when nothing
			// changed.
			_updateFrustum();
			OnCameraMoved();
		}

		/// <summary>
		/// Takes pixel distances and turns them into world units with xFactor and yFactor. E.g.
		/// camera Z 100 and width 500 give xFactor 0.2, so a 50-pixel X move shifts the camera 10
		/// units in -X. X is subtracted and Y added, since screen Y grows downward.
		/// </summary>
		private void _cameraMoveBy(float distX, float distY, float distZ)
		{
			// When inhibitCameraMove is set, one call is skipped and the flag is cleared below, so
			// it blocks exactly one move.
			if (!inhibitCameraMove)
			{
				if (distX != 0 || distY != 0)
				{
					cameraPos.X -= distX * xFactor;
					cameraPos.Y += distY * yFactor;
					_updatePosition();
				}
				if (distZ != 0)
				{
					// X doesn't not affect Z so we can easily calculate it
					Vector3 newZ = new Vector3(0, 0, distZ);

					// The Z zoom uses pixel (0, 0) as its anchor and compares where that pixel
					// maps before and after Z changes.
					Vector3 oldX = ConvertScreenToWorld(0, 0);
					cameraPos.Z += newZ.Z;
					_updateProjection();
					Vector3 newX = ConvertScreenToWorld(0, 0);
					oldX.Subtract(newX);

					cameraPos.X += oldX.X;
					cameraPos.Y -= oldX.Y;

					_updatePosition();
					_updateFrustum();
				}
				_updateFrustum();
				OnCameraMoved();
			}
			// Cleared on every call, whether the move ran or not.
			inhibitCameraMove = false;
		}


		/// <summary>
		/// Angles are wrapped, then yaw comes from Y, pitch from X and roll from Z. The rotation is
		/// multiplied before the look-at matrix, so with row vectors the world is rotated first and
		/// then viewed.
		/// </summary>
		private void _updateRotation()
		{
			cameraRX = Object3DX._wrapAngle(cameraRX);
			cameraRY = Object3DX._wrapAngle(cameraRY);
			cameraRZ = Object3DX._wrapAngle(cameraRZ);

			mCameraRotation = Matrix.RotationYawPitchRoll(D2R * cameraRY, D2R * cameraRX, D2R * cameraRZ);
			
			mCameraView = mCameraRotation * Matrix.LookAtRH(cameraPos, lookAt, upVector);
		}
		private void _updatePosition()
		{
			// The look-at point is always straight along Z from the camera at the origin's depth,
			// so with up +Y the camera looks down the Z axis, and moving in X or Y pans rather
			// than tilts.
			lookAt.X = cameraPos.X;
			lookAt.Y = cameraPos.Y;
			lookAt.Z = vOrigin.Z;
			mCameraView = mCameraRotation * Matrix.LookAtRH(cameraPos, lookAt, upVector);
		}
		private void _updateProjection()
		{
			// The orthographic width equals camera Z (aspect 1), so raising Z shows more of the
			// scene; that is how zoom works here.
			float viewW = cameraPos.Z * aspectRatioW;
			float viewH = viewW * aspectRatioH;

			// temp setup for zoom factoring...
			xFactor = cameraPos.Z / oldWidth;
			yFactor = cameraPos.Z / oldHeight / scaleY;

			// mTransform is the context's scale from _changeTransform, applied ahead of the
			// orthographic matrix.
			mCameraProjection =  
				mTransform * Matrix.OrthoRH(viewW, viewH, nearPlane, farPlane);

		}
		private void _updateFrustum()
		{
			// Each clip plane is the fourth column of view × projection plus or minus one of the
			// other columns, then normalised so D is a distance.
			Matrix cameraView = Matrix.Multiply(mCameraView, mCameraProjection);
			// Left plane
			pFrustumLeft.A = cameraView.M14 + cameraView.M11;
			pFrustumLeft.B = cameraView.M24 + cameraView.M21;
			pFrustumLeft.C = cameraView.M34 + cameraView.M31;
			pFrustumLeft.D = cameraView.M44 + cameraView.M41;
			pFrustumLeft.Normalize();

			// Right plane
			pFrustumRight.A = cameraView.M14 - cameraView.M11;
			pFrustumRight.B = cameraView.M24 - cameraView.M21;
			pFrustumRight.C = cameraView.M34 - cameraView.M31;
			pFrustumRight.D = cameraView.M44 - cameraView.M41;
			pFrustumRight.Normalize();

			// top plane
			pFrustumTop.A = cameraView.M14 - cameraView.M12;
			pFrustumTop.B = cameraView.M24 - cameraView.M22;
			pFrustumTop.C = cameraView.M34 - cameraView.M32;
			pFrustumTop.D = cameraView.M44 - cameraView.M42;
			pFrustumTop.Normalize();

			// bottom plane
			pFrustumBottom.A = cameraView.M14 + cameraView.M12;
			pFrustumBottom.B = cameraView.M24 + cameraView.M22;
			pFrustumBottom.C = cameraView.M34 + cameraView.M32;
			pFrustumBottom.D = cameraView.M44 + cameraView.M42;
			pFrustumBottom.Normalize();

			// near plane
			pFrustumNear.A = cameraView.M14 + cameraView.M13;
			pFrustumNear.B = cameraView.M24 + cameraView.M23;
			pFrustumNear.C = cameraView.M34 + cameraView.M33;
			pFrustumNear.D = cameraView.M44 + cameraView.M43;
			pFrustumNear.Normalize();

			// far
			pFrustumFar.A = cameraView.M14 - cameraView.M13;
			pFrustumFar.B = cameraView.M24 - cameraView.M23;
			pFrustumFar.C = cameraView.M34 - cameraView.M33;
			pFrustumFar.D = cameraView.M44 - cameraView.M43;
			pFrustumFar.Normalize();

			// With no rotation and unit scale, camera X 20 and view width 100 give a left D of -30
			// and a right D of 70. That makes the region's left -30 and its width 100.
			float dx = pFrustumRight.D + pFrustumLeft.D;
			float dy = pFrustumTop.D + pFrustumBottom.D;

			// The region gives left, top, width and height in world units; FlatScreenToWorldX and
			// FlatScreenToWorldY read it.
			viewRegion = new View3DX.RegionF(-pFrustumLeft.D, pFrustumTop.D, dx, dy);
		}

		//============================================================================
		// Function Name: ConvertScreenToWorld
		// 
		// Description: We have the screen size and camera position, this should be
		//  . doable... you simply move x or y by that amount. you need the dist-
		//  . ance from the camera to the ground though.
		//============================================================================
		public Vector3 ConvertScreenToWorld(float x, float y)
		{
			// The first attempt unprojects the pixel through the viewer's viewport with the camera
			// matrices, at a depth made from nearPlane and camera Z; e.g. Z 100 gives (10000 + 1 -
			// 100) * 0.00005 ≈ 0.495.
			Vector3 result;
			try
			{
				result.X = x;
				result.Y = y;
				result.Z = (nearPlane + (1.0f - cameraPos.Z)) * factorPlane;
				result.Unproject(viewer.device.Viewport, mCameraProjection,
					mCameraView, Matrix.Identity);
			}
			catch
			{
				// If unprojection throws, the fallback maps pixels linearly around the window
				// centre. E.g. width 100, x 75, xFactor 1 and camera X 0 give 25; screen Y is
				// flipped and Z is the origin's depth.
				result.X = (x - (oldWidth >> 1)) * xFactor + cameraPos.X;
				result.Y = ((oldHeight >> 1) - y) * yFactor + cameraPos.Y;
				result.Z = vOrigin.Z;
			}
			return result;
		}

		public float FlatScreenToWorldX(float x)
		{
			// A linear map across the flat view region using the viewer's current width: width
			// 200, left -50, region width 100 and x 100 give 0.
			float xScale = x / viewer.Width;
			return viewRegion.Width * xScale + viewRegion.Left;
		}

		public float FlatScreenToWorldY(float y)
		{
			float yScale = y / viewer.Height;
			// Screen Y grows downward, so it is subtracted from the region's top.
			return viewRegion.Top - viewRegion.Height * yScale;
		}

		/// <summary>
		/// Up is +Y for every look-at matrix built here.
		/// </summary>
		private static Vector3 upVector = new Vector3(0.0f, 1.0f, 0.0f);

		//============================================================================
		// Constants
		//============================================================================
		private const float FOV = (float)Math.PI / 4;
		/// <summary>
		/// These are used both for the orthographic projection and for the depth in
		/// ConvertScreenToWorld.
		/// </summary>
		private const float nearPlane = 10000.0f;
		private const float farPlane = -10000.0f;
		private const float factorPlane = 0.00005f;

		protected View3DX viewer;
		/// <summary>
		/// Holds the objects this context draws, resets and rotates, in list order.
		/// </summary>
		protected List<View3DX.I3DXObject> objects = new List<View3DX.I3DXObject>();


		//============================================================================
		// Camera Position Variables
		//============================================================================
		protected Vector3 cameraPos;
		/// <summary>
		/// Kept in step with the camera in _updatePosition and never set on its own.
		/// </summary>
		private Vector3 lookAt;

		/// <summary>
		/// Camera angles in degrees, wrapped in _updateRotation.
		/// </summary>
		private float cameraRX = 0.0f;
		private float cameraRY = 0.0f;
		private float cameraRZ = 0.0f;

		protected Matrix mCameraRotation;
		protected Matrix mCameraView;

		//============================================================================
		// View Port Information
		//============================================================================
		protected Matrix mCameraProjection;
		/// <summary>
		/// Window size in pixels, recorded by Resize; it is 100 × 100 until the first accepted
		/// resize.
		/// </summary>
		protected int oldWidth = 100;
		protected int oldHeight = 100;
		protected float aspectRatioW = 1.0f;
		protected float aspectRatioH = 1.0f;
		/// <summary>
		/// World units per screen pixel, recomputed whenever the projection is rebuilt.
		/// </summary>
		protected float xFactor = 1.0f;
		protected float yFactor = 1.0f;

		private Plane pFrustumLeft;
		private Plane pFrustumRight;
		private Plane pFrustumTop;
		private Plane pFrustumBottom;
		private Plane pFrustumNear;
		private Plane pFrustumFar;
		private View3DX.RegionF viewRegion;

		/// <summary>
		/// Protected so subclasses can set it; the next _cameraMoveBy consumes it.
		/// </summary>
		protected bool inhibitCameraMove = false;




	}
}
