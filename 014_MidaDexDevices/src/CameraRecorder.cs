using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.Threading;
using System.IO;

namespace MidaDex.Devices
{
	/// <summary>
	/// Summary description for CameraRecorder.
	/// </summary>
	public sealed class CameraRecorder : IDisposable
	{
		/// <summary>
		/// Chains to the five-argument constructor with SaveContinuous (-1), so recording runs
		/// until Stop is called.
		/// </summary>
		public CameraRecorder(ICamera camera, string fileName, string directory, int maxFps) : this(camera, fileName, directory, maxFps, -1)
		{
		}

		/// <summary>
		/// The current date and time are offset to the time at which the image capture process was started.
		/// </summary>
		/// <param name="camera">Camera control or object implementing ICamera</param>
		/// <param name="fileName">File name format, can include %date% and %time%</param>
		/// <param name="directory">Target folder</param>
		/// <param name="maxFps">Maximum frames per second to save, zero for unlimited</param>
		/// <param name="imagesToSave">Number of images to save before stopping, -1 for continuous</param>
		/// <param name="ImageStartTime">The start time of the images being stored</param>
		public CameraRecorder(ICamera camera, string fileName, string directory, int maxFps, int imagesToSave, DateTime ImageStartTime) : this(camera, fileName, directory, maxFps, imagesToSave)
		{
			// With this flag set, file names use ImageStartTime plus the time elapsed since Start,
			// not the wall clock.
			_offsetFileTime = true;
			_imageStartTime = ImageStartTime;
		}

		/// <summary>
		/// Passing this to imagesToSave means the countdown in TrySave never reaches zero, so
		/// Finished is never raised.
		/// </summary>
		public const int SaveContinuous = -1;
		/// <summary>
		/// These tokens are replaced before the %date% and %time% forms, and both kinds may appear
		/// in one file name.
		/// </summary>
		public const string FileNameSpecialValueDate = "£date£";
		public const string FileNameSpecialValueTime = "£time£";

		EventHandler<NewImageEventArgs> _newImageHandler;
		Thread _saveThread;
		/// <summary>
		/// Held for the whole of each save; Stop takes and releases it so it returns only once any
		/// save in progress has completed.
		/// </summary>
		private object _lock = new object();
		private bool _offsetFileTime = false;

		/// <param name="camera"></param>
		/// <param name="fileName"></param>
		/// <param name="directory"></param>
		/// <param name="maxFps">Set to ZERO to save as many images per second as possible</param>
		/// <param name="imagesToSave">-1 for continuous</param>
		public CameraRecorder(ICamera camera, string fileName, string directory, int maxFps, int imagesToSave)
		{
			_cam = camera;
			_numToSave = imagesToSave;
			_dir = directory;
			_fileName = fileName;
			_maxFps = maxFps;
			// A saved file of 4096 bytes or less is deleted, and it counts toward
			// SmallImageThreshold.
			_smallImageSize = 1024 * 4;
			_smallImageThreshold = 40;
			_useNewImageCBIfAvail = true;
			// MinValue makes HasSavedRecently false before the first save; Start overwrites it
			// with the current time.
			_lastSaved = DateTime.MinValue;
			_dateFormat = "yyyyMMdd";
			// For 14:05:09.47 this gives "14050947"; the hundredths keep names distinct when
			// several frames are saved in one second.
			_timeFormat = "HHmmssff";
			_newImageHandler = new EventHandler<NewImageEventArgs>(CameraRecorder_CameraNewImage);
		}

		/// <summary>
		/// Camera is a plugin type by default, specify the assembly file name and class to load it using reflection. The assembly file must be located
		/// in the same folder as MidaDex_Client.exe - or .NET must be able to locate it using reflection, for example, if it's in the GAC or in
		/// a path referenced by the app.config file. The TypeName is case-sensitive and should include the namespace name.
		/// </summary>
		/// <param name="assemblyFile">Example: CameraMock.dll</param>
		/// <param name="typeName">Example: CameraMock.CameraMockControl</param>
		public static IDevice LoadDevice(string assemblyFile, string typeName)
		{
			if (assemblyFile == null || assemblyFile.Length == 0)
				throw new ArgumentNullException("assemblyFile");
			if (typeName == null || typeName.Length == 0)
				throw new ArgumentNullException("typeName");
			// A bare file name with no folder part is resolved against the current directory
			// rather than the executable's folder.
			if (assemblyFile == Path.GetFileName(assemblyFile))
			{
				assemblyFile = Path.Combine(Environment.CurrentDirectory, assemblyFile);
			}
			if (!File.Exists(assemblyFile))
				throw new FileNotFoundException("File does not exist.", assemblyFile);
			// LoadFile loads from this exact path, so the same file loaded twice comes from the
			// same location both times.
			System.Reflection.Assembly assembly = System.Reflection.Assembly.LoadFile(assemblyFile);
			// Passing true makes a missing or wrongly cased type name throw TypeLoadException
			// instead of returning null.
			Type type = assembly.GetType(typeName, true);
			object device = Activator.CreateInstance(type); //could be remote!
			// This throws InvalidCastException if the created type does not implement IDevice.
			return (IDevice)device;
		}

		public event EventHandler<SavedEventArgs> Saved;
		public event ErrorEventHandler SaveError;
		public event EventHandler Finished;

		/// <summary>
		/// Get or set the control or device object that implements ICamera and also provides the source for images. Can be null.
		/// </summary>
		public ICamera Camera
		{
			get { return _cam; }
			set
			{
				// The recorder is stopped first so the event handler is removed from the old
				// camera before it is replaced.
				Stop();
				_cam = value;
			}
		}

		/// <summary>
		/// Whether the camera has started recording.
		/// </summary>
		public bool Recording
		{
			get { return _recording; }
		}

		/// <summary>
		/// Can the CameraNewImage event be used to get new images?
		/// </summary>
		public bool UseNewImageCallbackIfAvailable
		{
			get { return _useNewImageCBIfAvail; }
			set { _useNewImageCBIfAvail = value; }
		}

		/// <summary>
		///	Does the camera support the NewImage event.
		/// </summary>
		public bool CameraHasNewImageEvent
		{
			get
			{
				return _cam != null ? _cam is ICameraNewImageEvent : false;
			}
		}

		/// <summary>
		/// Returns true if an image was saved more recently than the specified maximum number of frames per second allows.
		/// </summary>
		public bool HasSavedRecently
		{
			get
			{
				if (_maxFps > 0)
				{
					// At a maxFps of 5 this requires 0.2 s between saves; at zero or below the
					// throttle is skipped entirely.
					double requiredWait = 1.0 / _maxFps;
					double actualWait = DateTime.Now.Subtract(_lastSaved).TotalSeconds;
					return actualWait < requiredWait;
				}
				return false;
			}
		}

		string _timeFormat;
		public string FileNameTimeFormat
		{
			get { return _timeFormat; }
			set { _timeFormat = value; }
		}

		string _dateFormat;
		public string FileNameDateFormat
		{
			get { return _dateFormat; }
			set { _dateFormat = value; }
		}

		long _smallImageSize;

		/// <summary>
		/// The minimum size of a saved file before it's deleted assuming it's useless. Zero disables this feature.
		/// </summary>
		public long SmallImageSize
		{
			get { return _smallImageSize; }
			set { _smallImageSize = value; }
		}

		int _smallImageCount;
		public int SmallImageCount
		{
			get { return _smallImageCount; }
		}

		int _smallImageThreshold;

		/// <summary>
		/// The number of small images to save before giving up and throwing an exception.
		/// </summary>
		public int SmallImageThreshold
		{
			get { return _smallImageThreshold; }
			set { _smallImageThreshold = value; }
		}


		int _numToSave;

		/// <summary>
		/// Get how many images still need to be saved. If saving continuously, returns -1; zero means that recording has already finished.
		/// </summary>
		public int ImagesToBeSaved
		{
			get { return _numToSave; }
			set { _numToSave = value; }
		}

		DateTime _lastSaved;

		/// <summary>
		/// Get the date and time that the last image was successfully saved.
		/// </summary>
		public DateTime LastSaved
		{
			get { return _lastSaved; }
		}

		int _maxFps;

		/// <summary>
		/// Get or set maximum number of frames per second allowed. Set to zero for unlimited.
		/// </summary>
		public int MaxFps
		{
			get { return _maxFps; }
			set { _maxFps = value; }
		}

		string _dir;

		/// <summary>
		/// Get or set the directory to which images are saved.
		/// </summary>
		public string Directory
		{
			get { return _dir; }
			set { _dir = value; }
		}

		string _fileName;

		/// <summary>
		/// Get or set the file name for saved images, may contain %time% and %date% - date and time formats for these values can be specified using FileNameDateFormat and FileNameTimeFormat.
		/// </summary>
		public string FileName
		{
			get { return _fileName; }
			set { _fileName = value; }
		}


		IntPtr _saveHandle;
		ICamera _cam;
		bool _recording;
		bool _useNewImageCBIfAvail;

		public void Start()
		{
			// Calling Stop first detaches any earlier handler, so a repeated Start never
			// subscribes the handler twice.
			Stop();

			if (_cam == null)
				throw new InvalidOperationException("A value must be set for Camera.");
			// A null FileName throws NullReferenceException here rather than
			// InvalidOperationException.
			if (_fileName.Length == 0)
				throw new InvalidOperationException("A value must be set for FileName.");

			_recording = true;
			_recorderStarted = DateTime.Now;
			// Setting this to now means the first frame waits one full interval when maxFps is
			// above zero.
			_lastSaved = DateTime.Now;
			ICameraSaveScreenshot camSaveScreenshot = _cam as ICameraSaveScreenshot;
			if (camSaveScreenshot != null)
			{
				_saveHandle = camSaveScreenshot.CameraSaveHandle;
			}

			// Event-driven cameras save on each new image; any other camera is polled from a
			// background thread.
			if (_useNewImageCBIfAvail && CameraHasNewImageEvent)
			{
				((ICameraNewImageEvent)_cam).CameraNewImage += _newImageHandler;
			}
			else
			{
				//start thread to save
				_saveThread = new Thread(new ThreadStart(SaveThread));
				// As a background thread, it does not keep the process alive after the application
				// exits.
				_saveThread.IsBackground = true;
				_saveThread.Name = "CameraRecorder";
				_saveThread.Start();
			}
		}

		public void Stop()
		{
			// This unsubscribes even when polling was used; removing a handler that was never
			// added does nothing.
			if (CameraHasNewImageEvent)
			{
				((ICameraNewImageEvent)_cam).CameraNewImage -= _newImageHandler;
			}

			_recording = false;

			// wait for currently saving image to finish
			lock (_lock) { }
		}

		void SaveThread()
		{
			try
			{
				while (_recording && _saveThread == Thread.CurrentThread)
				{
					TrySave();
					// The loop sleeps 1 ms between attempts so the poll does not spin the
					// processor; the frame rate is capped by HasSavedRecently.
					Thread.Sleep(1);
				}
			}
			catch (ThreadAbortException)
			{
			}
		}

		private void TrySave()
		{
			lock (_lock)
			{
				try
				{
					if (_recording && _cam != null)
					{
						if (!HasSavedRecently)
						{
							if (_fileName.Length > 0 && _dir.Length > 0)
							{
								if (_numToSave != 0)
								{
									// A maxFps of 0 makes _numToSave 0, which skips saving
									// entirely, and Finished is raised once the lock is released.
									DateTime fileDateTime = DateTime.Now;
									if (_offsetFileTime)
									{
										TimeSpan currentRunTime = fileDateTime.Subtract(_recorderStarted);
										// offset the date and time to the correct position from the start of image capture
										fileDateTime = (_imageStartTime).Add(currentRunTime);
									}
									string fileNameNow = _fileName;
									fileNameNow = fileNameNow.Replace(FileNameSpecialValueDate, fileDateTime.ToString(_dateFormat, System.Globalization.DateTimeFormatInfo.InvariantInfo));
									fileNameNow = fileNameNow.Replace(FileNameSpecialValueTime, fileDateTime.ToString(_timeFormat, System.Globalization.DateTimeFormatInfo.InvariantInfo));
									fileNameNow = fileNameNow.Replace("%date%", fileDateTime.ToString(_dateFormat, System.Globalization.DateTimeFormatInfo.InvariantInfo));
									fileNameNow = fileNameNow.Replace("%time%", fileDateTime.ToString(_timeFormat, System.Globalization.DateTimeFormatInfo.InvariantInfo));
									fileNameNow = Path.Combine(_dir, fileNameNow);

									try
									{
										// A camera that implements neither interface writes no
										// file, yet the save still counts and Saved is still
										// raised.
										if (_cam is ICameraSave)
										{
											((ICameraSave)_cam).CameraSaveImage(fileNameNow);
										}
										else if (_cam is ICameraSaveScreenshot)
										{
											using (Bitmap bmp = WindowsUI.Screenshot(_saveHandle))
											{
												bmp.Save(fileNameNow, ImageFormat.Jpeg);
											}
										}
										if (_smallImageSize > 0)
										{
											try
											{
												if (!string.IsNullOrEmpty(fileNameNow) && File.Exists(fileNameNow))
												{
													FileInfo info = new FileInfo(fileNameNow);
													if (info.Length <= _smallImageSize)
													{
														System.Diagnostics.Trace.WriteLine(fileNameNow + " is too small - Deleting. Size=" + info.Length + ", Lower limit=" + _smallImageSize);
														_smallImageCount++;
														File.Delete(fileNameNow);
														if (_smallImageCount >= _smallImageThreshold)
														{
															// This exception is passed on to SaveError; the
															// recorder keeps running, and each later small image
															// raises it again.
															throw new InvalidProgramException("Saved too many small images");
														}
														// Deleted images do not update _lastSaved or the
														// countdown, so the next attempt follows
														// immediately.
														return;
													}
												}
											}
											catch (InvalidProgramException)
											{
												throw;
											}
											catch
											{
											}
										}
										if (_numToSave != -1 && _numToSave > 0)
										{
											_numToSave--;
										}
										_lastSaved = DateTime.Now;
										if (Saved != null)
											Saved(this, new SavedEventArgs(fileNameNow));
									}
									catch (ImageSaveException)
									{
									}
								}
							}
						}
					}
				}
				catch (Exception ex)
				{
					if (SaveError != null)
						SaveError(this, new ErrorEventArgs(ex));
				}
			}
			// This check runs outside the lock because Stop itself takes the lock.
			if (_numToSave == 0)
			{
				Stop();
				if (Finished != null)
					Finished(this, new EventArgs());
			}
		}

		void CameraRecorder_CameraNewImage(object sender, NewImageEventArgs e)
		{
			if (_recording)
				TrySave();
		}

		DateTime _imageStartTime = DateTime.MinValue;
		DateTime _recorderStarted;

		/// <summary>
		/// Get recording status and file name format.
		/// </summary>
		public override string ToString()
		{
			return "{Recording=" + Recording.ToString() + ", ToBeSaved=" + this.ImagesToBeSaved.ToString(System.Globalization.CultureInfo.CurrentCulture) + ", FileName=" + FileName + ", Directory=" + Directory + "}";
		}

		/// <summary>
		/// Copy a screenshot of the specified window to the specified file (as a Jpeg).
		/// </summary>
		/// <param name="handle"></param>
		/// <param name="fileName"></param>
		[Obsolete("Use WindowsUI.Screenshot() instead")]
		[System.Security.Permissions.SecurityPermissionAttribute(System.Security.Permissions.SecurityAction.LinkDemand, UnmanagedCode = true)]
		public static void Screenshot(IntPtr handle, string fileName)
		{
			WindowsUI.Screenshot(handle, fileName);
		}

		[Obsolete("Use WindowsUI.Screenshot() instead")]
		[System.Security.Permissions.SecurityPermissionAttribute(System.Security.Permissions.SecurityAction.LinkDemand, UnmanagedCode = true)]
		public static Bitmap Screenshot(IntPtr handle, int width, int height, int x, int y)
		{
			return WindowsUI.Screenshot(handle, width, height, x, y);
		}

		[Obsolete("Use WindowsUI.GetWindowSize() instead")]
		public static Size GetWindowSize(IntPtr windowHandle)
		{
			return WindowsUI.GetWindowSize(windowHandle);
		}

		[Obsolete("Use WindowsUI.AlphaBlendingEnable() instead")]
		public static int AlphaBlendingEnable(IntPtr windowHandle)
		{
			return WindowsUI.AlphaBlendingEnable(windowHandle);
		}

		[Obsolete("Use WindowsUI.AlphaBlendingDisable() instead")]
		public static int AlphaBlendingDisable(IntPtr windowHandle)
		{
			return WindowsUI.AlphaBlendingDisable(windowHandle);
		}

		[Obsolete("Use WindowsUI.AlphaBlendingSetTransparency() instead")]
		public static int AlphaBlendingSetTransparency(IntPtr windowHandleWithAlphaBlendingEnabled, byte opacity)
		{
			return WindowsUI.AlphaBlendingSetTransparency(windowHandleWithAlphaBlendingEnabled, opacity);
		}

		#region IDisposable Members

		public void Dispose()
		{
			Stop();

			try
			{
				// Only a thread that is currently Running is aborted; a thread sleeping inside
				// Thread.Sleep is in WaitSleepJoin and is left alone.
				if (_saveThread != null && _saveThread.ThreadState == ThreadState.Running)
				{
					_saveThread.Abort();
				}
			}
			catch (ThreadAbortException)
			{
				// expect this to happen.
			}
			catch (System.Security.SecurityException)
			{
			}
		}

		#endregion
	}
}
