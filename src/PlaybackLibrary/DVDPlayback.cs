using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Windows;

using Ellemex.Framework.MediaLibrary.Helper;
using NMPlaybackComponentLib;


namespace PlaybackLibrary
{
	/// <summary>
	/// Specialized playback for DVD
	/// </summary>
	class DVDPlayback : PTTPlayback
	{
		/// <summary>
		/// This is filled by ValidateRegionCode. As DriveRegionCounter documents, -1 means
		/// unlimited changes and 0 means none.
		/// </summary>
		int driveRegionCounter;

		/// <summary>
		/// Both region lists are cleared and refilled in place by ValidateRegionCode. The
		/// properties hand out these same list objects, so callers see them change.
		/// </summary>
		IList<int> driveRegionCodes = new List<int>();


		IList<int> discRegionCodes = new List<int>();

		/// <summary>
		/// Constructor
		/// </summary>
		public DVDPlayback(RenderingTargetType type)
			: base(type)
		{
		}

		/// <summary>
		/// Gets all titles (with chapters) of the currently playing media file.
		/// </summary>
		/// <returns>Returns a collection view containing all titles</returns>
		[SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes")]
		public override ICollectionView GetTitles()
		{
			// This stays -1 when no title could be read.
			int currentTitle = -1;

			List<TitleInfo> ret = new List<TitleInfo>();
			try
			{
				// Each interface pointer is held in an AutoComPtr, so it is released when its
				// using block ends, even when an exception leaves the block.
				using (AutoComPtr<INMPCRTElementSelectionProvider> elementProvider = PTTHelper.RequestRuntimeControlInterface<INMPCRTElementSelectionProvider>(MediaPlayback))
				{
					using (AutoComPtr<INMPCRTElementSelection> titleProvider = new AutoComPtr<INMPCRTElementSelection>(elementProvider.Ptr.GetElementSelection("NMPC.ElementSelection.Titles..{58BB7BC0-C99B-4313-95AB-F21A6F92844D}")))
					{
						int titleCount = titleProvider.Ptr.GetElementCount();
						for (int curTitle = 0; curTitle < titleCount; ++curTitle)
						{
							TitleInfo title = new TitleInfo();
							List<string> chapters = new List<string>();

							string titleName = titleProvider.Ptr.GetElementDescription(curTitle);
							using (AutoComPtr<INMPCRTElementSelection> chapterProvider = new AutoComPtr<INMPCRTElementSelection>(titleProvider.Ptr.GetElementSelection(curTitle)))
							{
								int chapterCount = chapterProvider.Ptr.GetElementCount();
								for (int curChapter = 0; curChapter < chapterCount; ++curChapter)
								{
									chapters.Add(chapterProvider.Ptr.GetElementDescription(curChapter));
								}
								title.ReplaceChapters(chapters);
							}

							title.TitleName = titleName;

							// The current title is read inside the loop. After a failure midway,
							// the titles read so far are returned with the last current title
							// seen. For example, failing on the third of five titles returns two
							// titles.
							currentTitle = titleProvider.Ptr.GetCurrentElement();
							ret.Add(title);
						}
					}
				}
			}
			catch (Exception exc)
			{
				// Any failure yields the partial list instead of an exception.
				MHStackTrace.Instance.Trace(exc);
			}

			return PlaybackEventHelper.GetNewView(ret, currentTitle);
		}

		/// <summary>
		/// Gets the title number of the currently played media file
		/// </summary>
		public override int CurrentTitleNumber
		{
			get
			{
				return PTTHelper.CurrentElementIndex(MediaPlayback, "NMPC.ElementSelection.Titles..{58BB7BC0-C99B-4313-95AB-F21A6F92844D}");
			}
		}

		/// <summary>
		/// Gets the chapter number of the currently played media file
		/// </summary>
		[SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes")]
		public override int CurrentChapterNumber
		{
			get
			{
				try
				{
					using (AutoComPtr<INMPCRTElementSelectionProvider> eprov = PTTHelper.RequestRuntimeControlInterface<INMPCRTElementSelectionProvider>(MediaPlayback))
					{
						using (AutoComPtr<INMPCRTElementSelection> titleProvider = new AutoComPtr<INMPCRTElementSelection>(eprov.Ptr.GetElementSelection("NMPC.ElementSelection.Titles..{58BB7BC0-C99B-4313-95AB-F21A6F92844D}")))
						{
							using (AutoComPtr<INMPCRTElementSelection> chapterProvider = new AutoComPtr<INMPCRTElementSelection>(titleProvider.Ptr.GetElementSelection(titleProvider.Ptr.GetCurrentElement())))
							{
								return chapterProvider.Ptr.GetCurrentElement();
							}
						}
					}
				}
				catch (Exception exc)
				{
					MHStackTrace.Instance.Trace(exc);
				}

				// -1 means the chapter could not be read.
				return -1;
			}
		}


		/// <summary>
		/// This method returns whether the chapter with <see cref="chapterNumber"/>
		/// within the title with <see cref="titleNumber"/> would be selected without any other side effect.
		/// </summary>
		/// <param name="titleNumber">The title</param>
		/// <param name="chapterNumber">The chapter</param>
		/// <returns>True, if selecting the chapter would work</returns>
		[SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes")]
		public override bool CanSelectChapter(int titleNumber, int chapterNumber)
		{
			try
			{
				using (AutoComPtr<INMPCRTElementSelectionProvider> eprov = PTTHelper.RequestRuntimeControlInterface<INMPCRTElementSelectionProvider>(MediaPlayback))
				{
					using (AutoComPtr<INMPCRTElementSelection> titleProvider = new AutoComPtr<INMPCRTElementSelection>(eprov.Ptr.GetElementSelection("NMPC.ElementSelection.Titles..{58BB7BC0-C99B-4313-95AB-F21A6F92844D}")))
					{
						using (AutoComPtr<INMPCRTElementSelection> chapterProvider = new AutoComPtr<INMPCRTElementSelection>(titleProvider.Ptr.GetElementSelection(titleNumber)))
						{
							// check whether we already are at the correct title
							if (titleNumber == titleProvider.Ptr.GetCurrentElement())
							{
								return chapterProvider.Ptr.CanSelectElement(chapterNumber);
							}

							// check whether we can select the title
							if (titleProvider.Ptr.CanSelectElement(titleNumber))
							{
								return chapterProvider.Ptr.CanSelectElement(chapterNumber);
							}
						}
					}
				}
			}
			catch (Exception exc)
			{
				MHStackTrace.Instance.Trace(exc);
			}

			// False is returned when neither check passes or when any call fails.
			return false;
		}

		/// <summary>
		/// This method returns whether the title with <see cref="index"/> would be selected without any other side effect.
		/// </summary>
		/// <param name="index">The title index</param>
		/// <returns>True, if selecting the title would work</returns>
		public override bool CanSelectTitle(int index)
		{
			return PTTHelper.CanSelectElement(
					MediaPlayback,
					"NMPC.ElementSelection.Titles..{58BB7BC0-C99B-4313-95AB-F21A6F92844D}",
					index
				);
		}

		/// <summary>
		/// Implements the change of the current title/chapter
		/// </summary>
		public override void ImplementSelectionChange(int titleNumber, int chapterNumber, long position)
		{
			// A negative title means no selection, so nothing changes.
			if (titleNumber < 0)
			{
				return;
			}

			// Exceptions are not caught here. DiscPlayer.ImplementSelectionChange traces them.
			using (AutoComPtr<INMPCRTElementSelectionProvider> eprov = PTTHelper.RequestRuntimeControlInterface<INMPCRTElementSelectionProvider>(MediaPlayback))
			{
				using (AutoComPtr<INMPCRTElementSelection> selectionProvider = new AutoComPtr<INMPCRTElementSelection>(eprov.Ptr.GetElementSelection("NMPC.ElementSelection.Titles..{58BB7BC0-C99B-4313-95AB-F21A6F92844D}")))
				{
					int titleCount = selectionProvider.Ptr.GetElementCount();
					int currentTitle = selectionProvider.Ptr.GetCurrentElement();

					// A title is selected only when no chapter is given. When a chapter is given,
					// it is picked from the chapter list of titleNumber.
					if ((titleNumber < titleCount) && (titleNumber != currentTitle) && (chapterNumber < 0))
					{
						if (selectionProvider.Ptr.CanSelectElement(titleNumber))
						{
							selectionProvider.Ptr.SelectElement(titleNumber);
						}
						else
						{
							// Selection not possible at the moment (e.g. DVD or Blu-ray menu is visible)
							return;
						}
					}
					if (chapterNumber >= 0)
					{
						using (
							AutoComPtr<INMPCRTElementSelection> chapterProvider = new AutoComPtr<INMPCRTElementSelection>(
							selectionProvider.Ptr.GetElementSelection(titleNumber)))
						{
							int chapterCount = chapterProvider.Ptr.GetElementCount();
							// A chapter number past the title's chapter count is ignored without
							// an error.
							if (chapterNumber < chapterCount && chapterProvider.Ptr.CanSelectElement(chapterNumber))
							{
								chapterProvider.Ptr.SelectElement(chapterNumber);
							}
						}
					}
					else if (position >= 0)
					{
						Position = TimeSpan.FromMilliseconds(position);
					}
				}
			}
		}

		/// <summary>
		/// Returns whether the playback of the
		/// next chapter of the currently played title is possible.
		/// </summary>
		[SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes")]
		public override bool CanNext()
		{
			try
			{
				using (AutoComPtr<INMPCRTElementSelectionProvider> eprov = PTTHelper.RequestRuntimeControlInterface<INMPCRTElementSelectionProvider>(MediaPlayback))
				{
					using (AutoComPtr<INMPCRTElementSelection> titleProvider = new AutoComPtr<INMPCRTElementSelection>(eprov.Ptr.GetElementSelection("NMPC.ElementSelection.Titles..{58BB7BC0-C99B-4313-95AB-F21A6F92844D}")))
					{
						using (AutoComPtr<INMPCRTElementSelection> chapterProvider = new AutoComPtr<INMPCRTElementSelection>(titleProvider.Ptr.GetElementSelection(titleProvider.Ptr.GetCurrentElement())))
						{
							return chapterProvider.Ptr.CanSelectNextElement();
						}
					}
				}
			}
			catch (Exception exc)
			{
				MHStackTrace.Instance.Trace(exc);
				return false;
			}
		}

		/// <summary>
		/// Returns whether the playback of the chapter before
		/// the currently played title is possible.
		/// </summary>
		[SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes")]
		public override bool CanPrevious()
		{
			try
			{
				using (AutoComPtr<INMPCRTElementSelectionProvider> eprov = PTTHelper.RequestRuntimeControlInterface<INMPCRTElementSelectionProvider>(MediaPlayback))
				{
					using (AutoComPtr<INMPCRTElementSelection> titleProvider = new AutoComPtr<INMPCRTElementSelection>(eprov.Ptr.GetElementSelection("NMPC.ElementSelection.Titles..{58BB7BC0-C99B-4313-95AB-F21A6F92844D}")))
					{
						using (AutoComPtr<INMPCRTElementSelection> chapterProvider = new AutoComPtr<INMPCRTElementSelection>(titleProvider.Ptr.GetElementSelection(titleProvider.Ptr.GetCurrentElement())))
						{
							return chapterProvider.Ptr.CanSelectPrevElement();
						}
					}
				}
			}
			catch (Exception exc)
			{
				MHStackTrace.Instance.Trace(exc);
				return false;
			}
		}

		/// <summary>
		/// Jumps to the beginning of the next chapter within the current title
		/// </summary>
		public override void Next()
		{
			using (AutoComPtr<INMPCRTElementSelectionProvider> eprov = PTTHelper.RequestRuntimeControlInterface<INMPCRTElementSelectionProvider>(MediaPlayback))
			{
				using (AutoComPtr<INMPCRTElementSelection> titleProvider = new AutoComPtr<INMPCRTElementSelection>(eprov.Ptr.GetElementSelection("NMPC.ElementSelection.Titles..{58BB7BC0-C99B-4313-95AB-F21A6F92844D}")))
				{
					int currentTitle = titleProvider.Ptr.GetCurrentElement();
					using (AutoComPtr<INMPCRTElementSelection> chapterProvider = new AutoComPtr<INMPCRTElementSelection>(titleProvider.Ptr.GetElementSelection(currentTitle)))
					{
						// When no next chapter can be selected, nothing happens. Exceptions reach
						// the caller, where DiscPlayer.ImplementNext traces them.
						if (chapterProvider.Ptr.CanSelectNextElement())
						{
							chapterProvider.Ptr.SelectNextElement();
						}
					}
				}
			}
		}

		/// <summary>
		/// Jumps to the beginning of the previous chapter within the current title
		/// </summary>
		public override void Previous()
		{
			using (AutoComPtr<INMPCRTElementSelectionProvider> eprov = PTTHelper.RequestRuntimeControlInterface<INMPCRTElementSelectionProvider>(MediaPlayback))
			{
				using (AutoComPtr<INMPCRTElementSelection> titleProvider = new AutoComPtr<INMPCRTElementSelection>(eprov.Ptr.GetElementSelection("NMPC.ElementSelection.Titles..{58BB7BC0-C99B-4313-95AB-F21A6F92844D}")))
				{
					int currentTitle = titleProvider.Ptr.GetCurrentElement();
					using (AutoComPtr<INMPCRTElementSelection> chapterProvider = new AutoComPtr<INMPCRTElementSelection>(titleProvider.Ptr.GetElementSelection(currentTitle)))
					{
						// When no previous chapter can be selected, nothing happens. Exceptions
						// reach the caller, where DiscPlayer.ImplementPrevious traces them.
						if (chapterProvider.Ptr.CanSelectPrevElement())
						{
							chapterProvider.Ptr.SelectPrevElement();
						}
					}
				}
			}
		}

		/// <summary>
		/// Gets the compatible drive region codes
		/// </summary>
		public override IList<int> DriveRegionCodes
		{
			get
			{
				return driveRegionCodes;
			}
		}

		/// <summary>
		/// Gets the compatible disc region codes
		/// </summary>
		public override IList<int> DiscRegionCodes
		{
			get
			{
				return discRegionCodes;
			}
		}

		/// <summary>
		/// Gets the number of remaining possible drive region code changes.
		/// -1 denotes an unlimited count, 0 no changes at all and a natural number of remaining changes.
		/// </summary>
		public override int DriveRegionCounter
		{
			get
			{
				return driveRegionCounter;
			}
		}

		/// <summary>
		/// Validates the currently inserted disc for possible regions.
		/// If the current drive is incompatible, tries to determine yet supported
		/// region codes for the player.
		/// </summary>
		[SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes")]
		public override bool ValidateRegionCode()
		{
			try
			{
				using (AutoComPtr<INMPCRTRegionCode> regionCode = PTTHelper.RequestRuntimeControlInterface<INMPCRTRegionCode>(MediaPlayback))
				{
					// Both lists are emptied before reading. A failure midway leaves them partly
					// filled, and the method returns false.
					driveRegionCodes.Clear();
					discRegionCodes.Clear();
					int count = regionCode.Ptr.GetDriveRegionCodesCount();
					for (int i = 0; i < count; ++i)
					{
						driveRegionCodes.Add(regionCode.Ptr.GetDriveRegionCode(i));
					}

					count = regionCode.Ptr.GetDiscRegionCodesCount();
					for (int i = 0; i < count; ++i)
					{
						discRegionCodes.Add(regionCode.Ptr.GetDiscRegionCode(i));
					}

					// The counter is written through out. If an earlier call throws, it keeps its
					// previous value.
					regionCode.Ptr.GetDriveRegionCounter(out driveRegionCounter);

					// This returns the player's compatibility result. Any failure before it gives
					// false.
					return regionCode.Ptr.IsRegionCodeCompatible();
				}
			}
			catch (Exception exc)
			{
				MHStackTrace.Instance.Trace(exc);
				return false;
			}
		}

		/// <summary>
		/// Changes the drive's region code
		/// </summary>
		public override void ChangeRegionCode(int oldRegionCode, int newRegionCode)
		{
			using (AutoComPtr<INMPCRTRegionCode> regionCode = PTTHelper.RequestRuntimeControlInterface<INMPCRTRegionCode>(MediaPlayback))
			{
				// Failures are not caught here. DiscPlayer.ChangeRegionCode traces them.
				regionCode.Ptr.ChangeDriveRegionCode(oldRegionCode, newRegionCode);
			}
		}
	}
}
