/*
 * Full-canvas view that draws either a static bitmap drawable or an animated Movie, fits it to the
 * canvas and centers it, and supports pinch-to-zoom and drag-to-pan. OnDraw computes the fit scale
 * whenever scaleFactor is negative. SetImageBitmap, SetGIFImageStreamAsync and a canvas size
 * change all set it negative, and the computed fit becomes the baseline. The nested ScaleListener
 * clamps zoom between that baseline and 10x and toggles SwipingEnabled, which raises the enable
 * and disable events. Movie frames come from a WeakHandler loop that redraws and reposts itself
 * until the view is disposed.
 */
using System;
using Android.Content;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.Runtime;
using Android.Util;
using Android.Views;
using Android.Widget;
using Com.TalmeRex.Launcher.WinX.Utility;
using System.Threading.Tasks;

namespace Com.TalmeRex.Launcher.WinX.Views.Controls {
	public class ZoomableImageView : View
	{
		/// <summary>
		/// Marks that no pointer is being tracked; it is set at construction and after Up or
		/// Cancel.
		/// </summary>
		private const int INVALID_POINTER_ID = -1;
		private readonly ScaleGestureDetector scaleDetector;
		private static readonly string TAG = $"TalmeRexWinX_{typeof(ZoomableImageView).Name}";

		private Drawable touchDrivenWallpaperBitmapDrawable;
		private Movie wallPaperMovie;
		private WeakHandler handler;

		private bool swipingEnabled;

		private MainActivityBase mainActivity;

		private int activePointerId;
		/// <summary>
		/// Delay in milliseconds between animation frames. DrawToConvas sets 50 for timed movies
		/// and -1 otherwise.
		/// </summary>
		private int wallpaperRefreshDuration;

		private float lastTouchX;
		private float lastTouchY;

		/// <summary>
		/// Takes the values 0, 90, 180 or 270; RotateView advances it and ResetZoom clears it.
		/// </summary>
		private int rotationAngle;
		/// <summary>
		/// Last canvas size seen by OnDraw; a change forces a new fit.
		/// </summary>
		private int oldCanvasWidth;
		private int oldCanvasHeight;

		//Save Original Proportions
		private float originalScaleFactor;
		private float originalPosX;
		private float originalPosY;

		private bool isDisposed = false;

		public event EventHandler OnEnableSwipe; //Background Photo Swiping
		public event EventHandler OnDisableSwipe; //Background Photo Swiping

		/// <summary>
		/// The events fire only on a real change, so repeated sets from OnScale do not call the
		/// handlers again.
		/// </summary>
		public bool SwipingEnabled {
			get => swipingEnabled;
			set {
				if (swipingEnabled == value) {
					return;
				}
				swipingEnabled = value;
				if (swipingEnabled) {
					OnEnableSwipe?.Invoke(this, new EventArgs()); //Background Photo Swiping
				} else {
					OnDisableSwipe?.Invoke(this, new EventArgs()); //Background Photo Swiping
				}
			}
		}

		public ZoomableImageView(Context context) : this (context, null, 0) { }

		public ZoomableImageView(Context context, IAttributeSet attrs) : this (context, attrs, 0) { }

		/// <summary>
		/// A negative value means the fit has not been computed yet; OnDraw recomputes it on the
		/// next draw.
		/// </summary>
		private float scaleFactor = -1f;
		private float posX = -1f;
		private float posY = -1f;

		public ZoomableImageView(Context context, IAttributeSet attrs, int defStyleAttr) : base (
			context, attrs, defStyleAttr) {
			// The hosting Context must be a MainActivityBase, or this cast throws
			// InvalidCastException.
			mainActivity = (MainActivityBase)context;
			this.scaleDetector = new ScaleGestureDetector(context, new ScaleListener(this));
			this.activePointerId = INVALID_POINTER_ID;

			Action drawAction = () => { DrawGifFrames(); };
			// Each handler tick runs DrawGifFrames, which is what keeps the movie animating.
			handler = new WeakHandler(drawAction);
			swipingEnabled = true;
		}

		protected ZoomableImageView(IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) { }

		public override bool OnTouchEvent(MotionEvent ev) {
			// The scale detector sees every event first, so IsInProgress is current when the pan
			// logic reads it.
			scaleDetector.OnTouchEvent(ev);

			MotionEventActions action = ev.Action & MotionEventActions.Mask;

			switch (action) {
				case MotionEventActions.Down:
					BaseUtilities.UpdateDynamicViewsVisibility(mainActivity, null, out bool _);
					lastTouchX = ev.GetX();
					lastTouchY = ev.GetY();
					activePointerId = ev.GetPointerId(0);
					break;
				case MotionEventActions.Move:
					// Panning follows the tracked pointer rather than index 0, so lifting the
					// first finger does not make the image jump.
					int pointerIndex = ev.FindPointerIndex(activePointerId);
					float x = ev.GetX(pointerIndex);
					float y = ev.GetY(pointerIndex);

					if (!scaleDetector.IsInProgress) {
						float dx = x - lastTouchX;
						float dy = y - lastTouchY;
						// Dragging moves the image only while zoomed; at the baseline scale, drags
						// leave the position unchanged.
						if (scaleFactor != originalScaleFactor) {
							posX += dx;
							posY += dy;
							Invalidate();
						}
					}
					lastTouchX = x;
					lastTouchY = y;
					break;
				case MotionEventActions.Up:
					activePointerId = INVALID_POINTER_ID;
					break;
				case MotionEventActions.Cancel:
					activePointerId = INVALID_POINTER_ID;
					break;
				case MotionEventActions.PointerUp:
					// Extracts the index of the lifting pointer from the action bits.
					int pointerIndex2 = (((int)ev.Action) & (((int)MotionEventActions.PointerIdMask)))
					                    >> ((int)MotionEventActions.PointerIdShift);
					int pointerId = ev.GetPointerId(pointerIndex2);
					if (pointerId == activePointerId) {
						// If the tracked finger lifted, tracking switches to the other finger
						// (index 1 if index 0 lifted, otherwise 0) and the last position is
						// rebased to it.
						int newPointerIndex = pointerIndex2 == 0 ? 1 : 0;
						lastTouchX = ev.GetX(newPointerIndex);
						lastTouchY = ev.GetY(newPointerIndex);
						activePointerId = ev.GetPointerId(newPointerIndex);
					}
					break;
			}
			// Every touch event is consumed.
			return true;
		}

		protected override void OnDraw(Canvas canvas) {
			try {
				base.OnDraw(canvas);

				if (!IsMediaNull()) {
					canvas.Save();

					// A canvas size change resets zoom and pan so that the fit is recomputed for
					// the new size.
					if (oldCanvasHeight != canvas.Height || oldCanvasWidth != canvas.Width) {
						scaleFactor = -1;
						oldCanvasWidth = canvas.Width;
						oldCanvasHeight = canvas.Height;
						posX = posY = 0;
					}

					int imageWidth = GetMediaWidth();
					int imageHeight = GetMediaHeight();

					if (scaleFactor < 0) //Keep Original Proportions
					{
						// Example: a 1080x1920 canvas and a 2000x1000 image give scaleWidth 0.54
						// and scaleHeight 1.92. The scale is 0.54, the drawn height is 540, posY =
						// (1920 - 540) / 2 = 690, and posX stays 0.
						float scaleWidth = (((float)canvas.Width) / imageWidth);
						float scaleHeight = (((float)canvas.Height) / imageHeight);

						if (scaleWidth < scaleHeight) {
							scaleFactor = scaleWidth;
							float newImageHeight = imageHeight * scaleFactor;
							posY = (canvas.Height - newImageHeight) / 2;
						} else {
							scaleFactor = scaleHeight;
							float newImageWidth = imageWidth * scaleFactor;
							posX = (canvas.Width - newImageWidth) / 2;
						}
						//Save Original Proportions
						originalScaleFactor = scaleFactor;
						originalPosX = posX;
						originalPosY = posY;
					}

					// Order matters: translating first keeps posX and posY in screen pixels, and
					// rotation then happens in image coordinates around the image center.
					canvas.Translate(posX, posY);
					canvas.Scale(scaleFactor, scaleFactor);

					canvas.Rotate(rotationAngle, imageWidth / 2, imageHeight / 2);

					DrawToConvas(canvas);
					canvas.Restore();
				}
			} catch {
			}
		}

		private void DrawToConvas(Canvas canvas) {
			if (wallPaperMovie != null) {
				// Taking TickCount modulo the duration loops the animation. For example, a 2000 ms
				// movie at TickCount 123456 shows frame time 1456.
				int now = System.Environment.TickCount;
				int wallPaperMovieDuration = wallPaperMovie.Duration();
				if (wallPaperMovieDuration > 0) {
					wallpaperRefreshDuration = 50;
					wallPaperMovie.SetTime(now % wallPaperMovieDuration);
				} else {
					wallpaperRefreshDuration = -1;
				}

				wallPaperMovie.Draw(canvas, 0, 0);
			} else if (touchDrivenWallpaperBitmapDrawable != null) {
				// The bounds were set to the intrinsic size in SetImageBitmap, so the drawable
				// lands at image coordinates 0,0 and matches the fit math.
				touchDrivenWallpaperBitmapDrawable.Draw(canvas);
			}
		}

		private bool IsMediaNull() {
			return wallPaperMovie == null && touchDrivenWallpaperBitmapDrawable == null;
		}

		private int GetMediaWidth() {
			if (wallPaperMovie != null) {
				return wallPaperMovie.Width();
			}

			if (touchDrivenWallpaperBitmapDrawable != null) {
				return touchDrivenWallpaperBitmapDrawable.IntrinsicWidth;
			}

			// OnDraw calls these only after IsMediaNull is false, so the zero fallback does not
			// reach its divisions.
			return 0;
		}

		private int GetMediaHeight() {
			if (wallPaperMovie != null) {
				return wallPaperMovie.Height();
			}

			if (touchDrivenWallpaperBitmapDrawable != null) {
				return touchDrivenWallpaperBitmapDrawable.IntrinsicHeight;
			}

			return 0;
		}

		private void DrawGifFrames() {
			// Ticks that arrive after disposal do nothing.
			if (isDisposed) {
				return;
			}

			if (wallPaperMovie != null && handler != null) {
				Invalidate();
				handler.RemoveCallbacks(false);
				// Reposts with the delay DrawToConvas chose most recently, so the loop continues
				// while a movie is set.
				handler.PostDelayed(wallpaperRefreshDuration);
			}
		}

		public void SetImageBitmap(Bitmap bitmap) {
			// Clearing the movie lets the bitmap show, because the movie takes priority in drawing
			// and sizing. The frame loop stops at its next tick because it needs a movie.
			wallPaperMovie = null;
			scaleFactor = -1;
			posX = posY = 0;
			touchDrivenWallpaperBitmapDrawable = BaseUtilities.ConvertBitmapToDrawable(mainActivity, bitmap);
			touchDrivenWallpaperBitmapDrawable.SetBounds(0, 0, touchDrivenWallpaperBitmapDrawable.IntrinsicWidth,
				touchDrivenWallpaperBitmapDrawable.IntrinsicHeight);
			Invalidate();
		}

		public async Task SetGIFImageStreamAsync(System.IO.Stream stream) {
			// Any earlier static drawable is not cleared, but the movie takes priority in drawing
			// and sizing.
			wallPaperMovie = await Movie.DecodeStreamAsync(stream);
			scaleFactor = -1;
			posX = posY = 0;

			// Starts the frame loop for the new movie.
			DrawGifFrames();
		}

		public void RotateView() {
			rotationAngle = (rotationAngle + 90) % 360;
			Invalidate();
		}

		/// <summary>
		/// An exact float comparison works here because OnScale snaps the scale to
		/// originalScaleFactor through Math.Max when the user pinches back out.
		/// </summary>
		public bool IsZoomedIn() {
			return !(scaleFactor == originalScaleFactor);
		}

		public void ResetZoom() {
			// Resetting zoom also clears any rotation and re-enables swiping.
			rotationAngle = 0;
			scaleFactor = originalScaleFactor;
			posX = originalPosX;
			posY = originalPosY;
			Invalidate();
			SwipingEnabled = true;
		}

		protected override void Dispose(bool disposing) {
			if (isDisposed) {
				return;
			}

			if (disposing) {
				Android.Util.Log.Debug(TAG, "Disposing");

				// The handler is released first so that no further frame ticks reach the media
				// below.
				handler?.Dispose();
				handler = null;
				try {
					wallPaperMovie?.Dispose();
					wallPaperMovie = null;
				} catch {
				}
				try {
					touchDrivenWallpaperBitmapDrawable?.Dispose();
					touchDrivenWallpaperBitmapDrawable = null;
				} catch {
				}
				// Dropping subscribers means the view no longer holds references to their
				// handlers.
				OnEnableSwipe = null; //Reset Swipe Event
				OnDisableSwipe = null; //Reset Swipe Event
				mainActivity = null;
				isDisposed = true;
				Android.Util.Log.Debug(TAG, "Disposed");
			}
			// The base disposal runs on both the disposing and the finalizer paths, but only on
			// the first call.
			base.Dispose(disposing);
		}

		/// <summary>
		/// The nested listener writes straight into the view's private zoom and pan fields.
		/// </summary>
		private class ScaleListener : ScaleGestureDetector.SimpleOnScaleGestureListener
		{
			private readonly ZoomableImageView imageView;

			public ScaleListener(ZoomableImageView imageView) {
				this.imageView = imageView;
			}

			public override bool OnScale(ScaleGestureDetector detector) {
				// Example: a scale of 0.54 with a pinch factor of 1.5 becomes 0.81. Pinching below
				// 0.54 clamps back to 0.54, and the result never exceeds 10.
				imageView.scaleFactor *= detector.ScaleFactor;
				imageView.scaleFactor = Math.Max(imageView.originalScaleFactor,
					Math.Min(imageView.scaleFactor, 10.0f));

				// Back at the baseline, the pan position is restored and swiping is allowed; any
				// other scale blocks swiping.
				if (imageView.scaleFactor == imageView.originalScaleFactor) {
					imageView.posX = imageView.originalPosX;
					imageView.posY = imageView.originalPosY;
					imageView.SwipingEnabled = true;
				} else {
					imageView.SwipingEnabled = false;
				}

				imageView.Invalidate();
				return true;
			}
		}
	}
}
