/*
 * Extension methods on NMPCAdvancedMediaPlaybackClass that drive a COM playback engine through
 * typed interfaces. Three request helpers turn the GuidAttribute of an interface type into an
 * interface ID and ask the playback for a setup, runtime-control or settings interface. They
 * always return an AutoComPtr wrapper, which may hold null. Every other method gets its interface
 * through one of them inside a using block, makes one or a few calls, and disposes the wrapper.
 * Query methods catch any exception, trace it through MHStackTrace.Instance and return a fallback
 * such as false, -1, "", an empty list or null, while many setters have no catch and let failures
 * reach the caller. The class has no fields and keeps no state between calls, so each call
 * requests its interfaces again.
 */
namespace PlaybackLibrary
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Diagnostics.CodeAnalysis;
    using System.Linq;
    using System.Runtime.InteropServices;
    using System.Runtime.InteropServices.ComTypes;
    using System.Windows;

    using NMCoFoundationLib;

    using NMPlaybackComponentLib;

    using Ellemex.Framework.MediaLibrary.Helper;

    using System.Globalization;
    /// <summary>
    /// helper class to wrap Ellemex PlaybackEngine PTT methods
    /// </summary>
    internal static class PTTHelper
    {
        #region Request Interface Helper

        /// <summary>
        /// to request a specific setup interface from the playback
        /// </summary>
        /// <typeparam name="T">the type of Interface</typeparam>
        /// <param name="mediaPlayback">the playback instance</param>
        /// <returns>the requested interface</returns>
        [SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes",
            Justification = "exception doesn't matter")]
        public static AutoComPtr<T> RequestSetupInterface<T>(this NMPCAdvancedMediaPlaybackClass mediaPlayback) where T : class
        {
            // The interface ID comes from the GuidAttribute on T, so T must be an interface type
            // that carries that attribute. The null check runs first, so a missing playback fails
            // with ArgumentNullException instead of failing somewhere inside the engine call.
            if (mediaPlayback == null)
            {
                throw new ArgumentNullException("mediaPlayback");
            }

            // If T has no GuidAttribute, the lookup returns null and reading Value throws
            // NullReferenceException here. This happens outside the try, so that case reaches the
            // caller instead of being traced.
            GuidAttribute guidAttribute = (GuidAttribute)Attribute.GetCustomAttribute(typeof(T), typeof(GuidAttribute));
            Guid iid = new Guid(guidAttribute.Value);
            T result = null;
            try
            {
                // The as-cast yields null when the returned object does not implement T. Together
                // with a traced exception, this means the wrapper below can hold null. Callers
                // that then read Ptr get a NullReferenceException: callers with their own try
                // catch it, and the others pass it on.
                result = mediaPlayback.RequestSetupInterface(iid) as T;
            }
            catch (Exception exception)
            {
                MHStackTrace.Instance.Trace(exception);
            }
            // A wrapper is created on every path, even around null, so callers can open a using
            // block on the result without checking it first.
            return new AutoComPtr<T>(result);
        }

        /// <summary>
        /// to request a specific runtime control interface from the playback
        /// </summary>
        /// <typeparam name="T">the type of Interface</typeparam>
        /// <param name="mediaPlayback">the playback instance</param>
        /// <returns>the requested interface</returns>
        [SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes",
            Justification = "exception doesn't matter")]
        public static AutoComPtr<T> RequestRuntimeControlInterface<T>(this NMPCAdvancedMediaPlaybackClass mediaPlayback) where T : class
        {
            // Uses the same GUID lookup and null-argument rule as RequestSetupInterface.
            // Runtime-control interfaces are the ones this class uses for element selection,
            // rendering modes, menus, display notifications, stream information and bookmarks.
            if (mediaPlayback == null)
            {
                throw new ArgumentNullException("mediaPlayback");
            }

            GuidAttribute guidAttribute = (GuidAttribute)Attribute.GetCustomAttribute(typeof(T), typeof(GuidAttribute));
            Guid iid = new Guid(guidAttribute.Value);
            T result = null;
            try
            {
                // Asking IsInterfaceSupported first means an unsupported interface produces a
                // wrapper around null without a request being made. Only IsInterfaceSupported or
                // the request itself can still throw and be traced.
                if (mediaPlayback.IsInterfaceSupported(iid))
                {
                    result = mediaPlayback.RequestRuntimeControlInterface(iid) as T;
                }
            }
            catch (Exception exception)
            {
                MHStackTrace.Instance.Trace(exception);
            }
            return new AutoComPtr<T>(result);
        }

        /// <summary>
        /// to request a specific settings interface from the playback
        /// </summary>
        /// <typeparam name="T">the type of Interface</typeparam>
        /// <param name="mediaPlayback">the playback instance</param>
        /// <returns>the requested interface</returns>
        [SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes",
            Justification = "exception doesn't matter")]
        internal static AutoComPtr<T> RequestSettingsInterface<T>(this NMPCAdvancedMediaPlaybackClass mediaPlayback) where T : class
        {
            // Settings counterpart of the two helpers above, used by the smart-feature, language,
            // deinterlacing, audio remix, dynamic range and volume methods. Unlike
            // RequestRuntimeControlInterface, it does not check support first. An unsupported ID
            // therefore shows up only as a traced exception or a null cast.
            if (mediaPlayback == null)
            {
                throw new ArgumentNullException("mediaPlayback");
            }

            GuidAttribute guidAttribute = (GuidAttribute)Attribute.GetCustomAttribute(typeof(T), typeof(GuidAttribute));
            Guid iid = new Guid(guidAttribute.Value);
            T result = null;
            try
            {
                result = mediaPlayback.RequestSettingsInterface(iid) as T;
            }
            catch (Exception exception)
            {
                MHStackTrace.Instance.Trace(exception);
            }
            return new AutoComPtr<T>(result);
        }
        #endregion

        #region Media Source/Target
        /// <summary>
        /// Get a media source from given URI and file type
        /// </summary>
        /// <param name="uri">URI of the file, directory of VIDEO_T or device path</param>
        /// <param name="sourceType">detail type of the playing media source</param>
        /// <returns>media source </returns>
        internal static INMPCMediaSource GetMediaSource(Uri uri, MediaDiscType sourceType)
        {
            // DVD-Video is the starting value, so any MediaDiscType that no case lists falls
            // through the default branch and is opened as a DVD-Video disc.
            var discType = NMPC_DISC_TYPE.NMPC_DISC_TYPE_DVD_VIDEO;

            switch (sourceType)
            {
                case MediaDiscType.DVDVideo:
                    discType = NMPC_DISC_TYPE.NMPC_DISC_TYPE_DVD_VIDEO;
                    break;
                case MediaDiscType.DVDAudio:
                    discType = NMPC_DISC_TYPE.NMPC_DISC_TYPE_DVD_AUDIO;
                    break;
                case MediaDiscType.VCD:
                    discType = NMPC_DISC_TYPE.NMPC_DISC_TYPE_VCD;
                    break;
                case MediaDiscType.SVCD:
                    discType = NMPC_DISC_TYPE.NMPC_DISC_TYPE_SVCD;
                    break;
                case MediaDiscType.BDAV:
                    discType = NMPC_DISC_TYPE.NMPC_DISC_TYPE_BDAV;
                    break;
                // The AVCREC value is handed to the engine as its AVCHD disc type; the names on
                // the two sides differ.
                case MediaDiscType.AVCREC:
                    discType = NMPC_DISC_TYPE.NMPC_DISC_TYPE_AVCHD;
                    break;
                default:
                    break;
            }

            //  create a media source specified by URI and type
            using (var mediaSourceFactory = new AutoComPtr<NMPCMediaSourceFactory>(new NMPCMediaSourceFactoryClass()))
            {
                // Only the factory wrapper is disposed when the using block ends. The created
                // source is returned, and the caller owns it from then on. The generic source is
                // cast to the disc-source interface to receive the disc type and the path.
                // uri.LocalPath means a file URI arrives at the engine as a plain local path
                // rather than as URI text.
                var source = mediaSourceFactory.Ptr.CreateGenericMediaSource();
                var discSource = source as INMPCGenericDiscSource;
                discSource.SetDiscType(discType);
                discSource.SetDiscUri(uri.LocalPath);
                return source;
            }
        }

        /// <summary>
        /// Get a media target from the handle of window and rendering mode
        /// </summary>
        /// <param name="targetType">the type of render target to create</param>
        /// <param name="windowHandle">handle of the output windows</param>
        /// <returns>a media target to receive the rendering</returns>
        internal static INMPCMediaTarget GetMediaTarget(RenderingTargetType targetType, IntPtr windowHandle)
        {
            // D3DImage targets raise NotImplementedException before any factory is created. Every
            // other RenderingTargetType is built from the window handle alone, so targetType has
            // no further effect on the result.
            if (targetType == RenderingTargetType.D3DImage)
            {
                throw new NotImplementedException();
            }

            using (var mediaTargetFactory = new AutoComPtr<NMPCMediaTargetFactoryClass>(new NMPCMediaTargetFactoryClass()))
            {
                // As with the source factory, the using block disposes only the factory wrapper;
                // the target it creates is returned to the caller.
                return mediaTargetFactory.Ptr.CreateMediaTargetByWindowHandle(windowHandle);
            }
        }
        #endregion

        #region Element Selection
        /// <summary>
        /// to set the element's number specified by the secondaryNumber 
        /// eg. element name = NMPC.ElementSelection.SubwindowSecondary..{D3A4ADCC-1998-42c8-8D05-F16F6C01BB5D}
        /// </summary>
        /// <param name="mediaPlayback">the playback instance</param>
        /// <param name="elementType">the name of element, which is used to get element selection</param>
        /// <param name="number">secondary number you want to selected after the primary number</param>
        /// <returns>Whether you can select the element specified by the secondaryNumber</returns>
        [SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes",
        Justification = "exception doesn't matter")]
        public static bool CanSelectElement(
            this NMPCAdvancedMediaPlaybackClass mediaPlayback, string elementType, int number)
        {
            // elementType is an engine element-selection name, like the audio, subpicture and
            // angle names used by the stream methods further down. Any failure along the chain
            // returns false after being traced. Failures include an unsupported provider (its null
            // Ptr throws), an unknown element name or an engine error. So false does not tell "not
            // selectable" apart from "not available".
            try
            {
                // The provider and the element selection it hands out are both wrapped. They are
                // disposed in reverse order when the block exits, including on the early return
                // inside it.
                using (AutoComPtr<INMPCRTElementSelectionProvider> provider = mediaPlayback.RequestRuntimeControlInterface<INMPCRTElementSelectionProvider>())
                using (AutoComPtr<INMPCRTElementSelection> elementSelection = new AutoComPtr<INMPCRTElementSelection>(provider.Ptr.GetElementSelection(elementType)))
                {
                    return elementSelection.Ptr.CanSelectElement(number);
                }
            }
            catch (Exception exception)
            {
                MHStackTrace.Instance.Trace(exception);
                return false;
            }
        }

        /// <summary>
        /// to set the element's number specified by the secondaryNumber 
        /// eg. element name = NMPC.ElementSelection.SubwindowSecondary..{D3A4ADCC-1998-42c8-8D05-F16F6C01BB5D}
        /// </summary>
        /// <param name="mediaPlayback">the playback instance</param>
        /// <param name="elementType">the name of element, which is used to get element selection</param>
        /// <param name="number">secondary number you want to selected after the primary number</param>
        /// <returns>Whether you set the element to the secondaryNumber successfully</returns>
        [SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes",
        Justification = "exception doesn't matter")]
        public static bool SelectElement(
            this NMPCAdvancedMediaPlaybackClass mediaPlayback, string elementType, int number)
        {
            try
            {
                using (AutoComPtr<INMPCRTElementSelectionProvider> provider = mediaPlayback.RequestRuntimeControlInterface<INMPCRTElementSelectionProvider>())
                using (AutoComPtr<INMPCRTElementSelection> elementSelection = new AutoComPtr<INMPCRTElementSelection>(provider.Ptr.GetElementSelection(elementType)))
                {
                    // Checking CanSelectElement first turns an invalid number into a plain false
                    // instead of an engine error. True means SelectElement was called and did not
                    // throw.
                    if (elementSelection.Ptr.CanSelectElement(number))
                    {
                        elementSelection.Ptr.SelectElement(number);
                        return true;
                    }
                    return false;
                }
            }
            catch (Exception exception)
            {
                MHStackTrace.Instance.Trace(exception);
                return false;
            }
        }

        /// <summary>
        /// to get the element's number
        /// eg. element name = NMPC.ElementSelection.SubwindowSecondary..{D3A4ADCC-1998-42c8-8D05-F16F6C01BB5D}
        /// </summary>
        /// <param name="mediaPlayback">the playback instance</param>
        /// <param name="elementType">the name of element, which is used to get element selection</param>
        /// <returns>the number of the element</returns>
        [SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes",
        Justification = "exception doesn't matter")]
        public static int CurrentElementIndex(
            this NMPCAdvancedMediaPlaybackClass mediaPlayback, string elementType)
        {
            // Uses the same provider and selection chain as CanSelectElement, but returns the
            // engine's current element index directly.
            try
            {
                using (AutoComPtr<INMPCRTElementSelectionProvider> provider = mediaPlayback.RequestRuntimeControlInterface<INMPCRTElementSelectionProvider>())
                using (AutoComPtr<INMPCRTElementSelection> elementSelection = new AutoComPtr<INMPCRTElementSelection>(provider.Ptr.GetElementSelection(elementType)))
                {
                    return elementSelection.Ptr.GetCurrentElement();
                }
            }
            catch (Exception exception)
            {
                MHStackTrace.Instance.Trace(exception);
                // -1 stands for any failure, including an unsupported provider interface or an
                // unknown element name.
                return -1;
            }
        }
        #endregion

        #region Rendering Mode

        /// <summary>
        /// Gets the list of supported rendering modes.
        /// </summary>
        /// <param name="mediaPlayback">the playback instance</param>
        /// <returns>a list of rendering modes available.</returns>
        [SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes",
            Justification = "exception doesn't matter")]
        public static IEnumerable<string> GetRenderingModes(this NMPCAdvancedMediaPlaybackClass mediaPlayback)
        {
            // Modes are read by count and then by index, so the list keeps the engine's index
            // order; a count of zero gives an empty list.
            try
            {
                using (AutoComPtr<INMPCRTRenderingModeControl> renderingModeControl = mediaPlayback.RequestRuntimeControlInterface<INMPCRTRenderingModeControl>())
                {
                    var renderingModes = new List<string>();
                    int renderingModeCount = renderingModeControl.Ptr.GetRenderingModeCount();
                    for (int i = 0; i < renderingModeCount; ++i)
                    {
                        renderingModes.Add(renderingModeControl.Ptr.GetRenderingModeByIndex(i));
                    }

                    return renderingModes;
                }
            }
            catch (Exception exception)
            {
                MHStackTrace.Instance.Trace(exception);
                // On failure an empty list is returned. That also covers an unsupported control
                // interface, whose null Ptr throws inside the try, so callers see "no modes" in
                // both cases.
                return new List<string>();
            }
        }
        /// <summary>
        /// Sets the rendering mode
        /// </summary>
        /// <param name="mediaPlayback">the playback instance</param>
        /// <param name="mode">the specific rendering mode you want to set</param>
        public static void SetCurrentRenderingMode(
            this NMPCAdvancedMediaPlaybackClass mediaPlayback, string mode)
        {
            // There is no try here, so an unsupported control or a rejected mode name propagates
            // to the caller. The ratio is boxed into an object because the engine call takes an
            // untyped value.
            using (AutoComPtr<INMPCRTRenderingModeControl> renderingModeControl = mediaPlayback.RequestRuntimeControlInterface<INMPCRTRenderingModeControl>())
            {
                // 1 means stretch to available rdoisplay area taking window reselse aspect ratio is considered.
                object aspectRatio = 1.0;
                renderingModeControl.Ptr.SetCurrentRenderingMode(mode, aspectRatio);
            }
        }
        /// <summary>
        /// Reads the active rendering mode name and discards the aspect value returned alongside
        /// it. If the control cannot be obtained or the call throws, the stretch mode name is
        /// returned instead. Callers therefore get a usable mode name rather than an error, but
        /// cannot tell the fallback from a real answer.
        /// </summary>
        [SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes",
            Justification = "exception doesn't matter")]
        public static string GetCurrentMode(this NMPCAdvancedMediaPlaybackClass mediaPlayback)
        {
            try
            {
                using (AutoComPtr<INMPCRTRenderingModeControl> renderingModeControl = mediaPlayback.RequestRuntimeControlInterface<INMPCRTRenderingModeControl>())
                {
                    string mode;
                    object aspect;
                    renderingModeControl.Ptr.GetCurrentRenderingMode(out mode, out aspect);
                    return mode;
                }
            }
            catch (Exception exception)
            {
                MHStackTrace.Instance.Trace(exception);
                return "NMPC.RenderingMode.Stretch..{B571BEB6-EABD-49AD-B6FB-37236A312E1E}";
            }
        }
        /// <summary>
        /// use non linear stretch or plain one
        /// </summary>
        /// <param name="mediaPlayback">the playback instance</param>
        /// <param name="isNonLinearStretch">whether use non linear stretch</param>
        public static void UseNonLinearStretch(
            this NMPCAdvancedMediaPlaybackClass mediaPlayback, bool isNonLinearStretch)
        {
            // Turning non-linear stretching off also switches the rendering mode to the free mode.
            // This goes through SetCurrentRenderingMode, which requests its own runtime interface
            // while this settings wrapper is still open. Turning non-linear stretching on leaves
            // the current rendering mode unchanged.
            using (AutoComPtr<INMPCSASmartResize> smartResize = mediaPlayback.RequestSettingsInterface<INMPCSASmartResize>())
            {
                smartResize.Ptr.UseNonLinearStretching = isNonLinearStretch;
                if (!isNonLinearStretch)
                {
                    SetCurrentRenderingMode(mediaPlayback, "NMPC.RenderingMode.Free..{D43F5B11-8F6F-4bd5-B67F-947594732211}");
                }
            }
        }

        /// <summary>
        /// enable or disable Smart Color feature
        /// </summary>
        /// <param name="mediaPlayback">playback</param>
        /// <param name="enabled">true means enable, false to disable</param>
        public static void SetSmartColor(
            this NMPCAdvancedMediaPlaybackClass mediaPlayback, bool enabled)
        {
            // Maps the flag straight onto the auto-enhancement setting. Enabling the plug-in
            // itself is a separate step, done by TryEnableSmartColor.
            using (AutoComPtr<INMPCSASmartColor> smartColor = mediaPlayback.RequestSettingsInterface<INMPCSASmartColor>())
            {
                smartColor.Ptr.UseAutoEnhancement = enabled;
            }
        }

        /// <summary>
        /// enable Smart sharpen
        /// </summary>
        /// <param name="mediaPlayback">playback</param>
        /// <param name="enabled">true means enable, false to disable</param>
        public static void SetSmartSharpen(
            this NMPCAdvancedMediaPlaybackClass mediaPlayback, bool enabled)
        {
            using (AutoComPtr<INMPCSASmartSharpen> smartSharpen = mediaPlayback.RequestSettingsInterface<INMPCSASmartSharpen>())
            {
                // Enabling sets half of the engine's reported maximum strength, not the maximum;
                // for example, a maximum of 10 gives 5. Disabling sets the reported minimum. Both
                // bounds are read from the same settings interface just before the write.
                smartSharpen.Ptr.SmartSharpenStrength = enabled ? (smartSharpen.Ptr.SmartSharpenStrength_Max / 2) : smartSharpen.Ptr.SmartSharpenStrength_Min;
            }
        }

        /// <summary>
        /// enable SmartSharpen plug-in
        /// </summary>
        /// <param name="mediaPlayback">the playback instance</param>
        /// <returns>whether success</returns>
        public static bool TryEnableSmartSharpen(this NMPCAdvancedMediaPlaybackClass mediaPlayback)
        {
            bool success = false;
            // The plug-in flag is written only when it is currently off, so repeated calls do not
            // rewrite the setting.
            using (AutoComPtr<INMPCSASmartSharpen> smartSharpen = mediaPlayback.RequestSettingsInterface<INMPCSASmartSharpen>())
            {
                if (!smartSharpen.Ptr.EnableSmartSharpenPlugin)
                {
                    smartSharpen.Ptr.EnableSmartSharpenPlugin = true;
                }
                // success becomes true whenever the block runs to its end. There is no catch, so
                // failures arrive as exceptions and the method never actually returns false.
                success = true;
            }

            return success;
        }

        /// <summary>
        /// enable SmartColor plug-in
        /// </summary>
        /// <param name="mediaPlayback">the playback instance</param>
        /// <returns>whether success</returns>
        public static bool TryEnableSmartColor(this NMPCAdvancedMediaPlaybackClass mediaPlayback)
        {
            bool success = false;
            // Follows the same pattern for the smart color plug-in: write only when currently off,
            // return true once the block completes, and let exceptions propagate otherwise.
            using (AutoComPtr<INMPCSASmartColor> smartColor = mediaPlayback.RequestSettingsInterface<INMPCSASmartColor>())
            {
                if (!smartColor.Ptr.EnableSmartColorPlugin)
                {
                    smartColor.Ptr.EnableSmartColorPlugin = true;
                }
                success = true;
            }

            return success;
        }

        /// <summary>
        /// enable frame rate optimization plug-in
        /// </summary>
        /// <param name="mediaPlayback">the playback instance</param>
        /// <param name="enabled">wheter enable the plug-in</param>
        /// <returns>whether success</returns>
        public static bool TrySetFrameRateOptimization(this NMPCAdvancedMediaPlaybackClass mediaPlayback, bool enabled)
        {
            bool success = false;

            using (AutoComPtr<INMPCSAForcedFramerate> forcedFramerate = mediaPlayback.RequestSettingsInterface<INMPCSAForcedFramerate>())
            {
                // Enabling chooses the interpolation conversion method; disabling chooses the None
                // method.
                forcedFramerate.Ptr.FramerateConversionMethod = enabled
                    ? "NMPC.Settings.Value.Framerate.Conversion.Method.Interpolate..{E9ABC976-E982-4064-ABBA-6ACC838F1362}"
                    : "NMPC.Settings.Value.Framerate.Conversion.Method.None..{4AFD8896-F5EC-4006-9661-6F63FC5EBF3B}";
                // Only enabling touches refresh-rate matching. Disabling leaves
                // MatchFramerateToRefreshrate at whatever value it already had.
                if (enabled)
                {
                    forcedFramerate.Ptr.MatchFramerateToRefreshrate = true;
                }
                // As with the plug-in enablers, the result is true whenever no exception is
                // thrown, since failures are not caught here.
                success = true;
            }

            return success;
        }

        /// <summary>
        /// Sets the default audio language.
        /// </summary>
        /// <param name="mediaPlayback">the playback instance</param>
        /// <param name="languageId">Language Id</param>
        public static void SetDefaultAudioLanguage(this NMPCAdvancedMediaPlaybackClass mediaPlayback, int languageId)
        {
            // The language ID is written unchanged to the DVD default-language settings. No range
            // or validity check is done here, so the engine alone decides which IDs it accepts.
            using (AutoComPtr<INMPCSADefaultDVDLanguages> settingDvdPlayback = mediaPlayback.RequestSettingsInterface<INMPCSADefaultDVDLanguages>())
            {
                settingDvdPlayback.Ptr.DefaultAudioLanguage = languageId;
            }
        }

        /// <summary>
        /// Sets the default subtitle language.
        /// </summary>
        /// <param name="mediaPlayback">the playback instance</param>
        /// <param name="languageId">Language Id</param>
        public static void SetDefaultSubtitleLanguage(this NMPCAdvancedMediaPlaybackClass mediaPlayback, int languageId)
        {
            // Uses the same settings interface and pass-through rule as SetDefaultAudioLanguage,
            // for the default subtitle language.
            using (AutoComPtr<INMPCSADefaultDVDLanguages> settingDvdPlayback = mediaPlayback.RequestSettingsInterface<INMPCSADefaultDVDLanguages>())
            {
                settingDvdPlayback.Ptr.DefaultSubtitleLanguage = languageId;
            }
        }

        /// <summary>
        /// Sets the default menu language.
        /// </summary>
        /// <param name="mediaPlayback">the playback instance</param>
        /// <param name="languageId">Language Id</param>
        public static void SetDefaultMenuLanguage(this NMPCAdvancedMediaPlaybackClass mediaPlayback, int languageId)
        {
            // Uses the same settings interface and pass-through rule, for the default menu
            // language.
            using (AutoComPtr<INMPCSADefaultDVDLanguages> settingDvdPlayback = mediaPlayback.RequestSettingsInterface<INMPCSADefaultDVDLanguages>())
            {
                settingDvdPlayback.Ptr.DefaultMenuLanguage = languageId;
            }
        }

        /// <summary>
        /// Enables the smart resize.
        /// </summary>
        /// <param name="mediaPlayback">the playback instance</param>
        public static void EnableSmartResize(this NMPCAdvancedMediaPlaybackClass mediaPlayback)
        {
            // Writes the plug-in flag only when it is off, like the Try* enablers, but returns
            // nothing; failures propagate to the caller.
            using (AutoComPtr<INMPCSASmartResize> smartResize = mediaPlayback.RequestSettingsInterface<INMPCSASmartResize>())
            {
                if (!smartResize.Ptr.EnableSmartResizePlugin)
                {
                    smartResize.Ptr.EnableSmartResizePlugin = true;
                }
            }
        }

        /// <summary>
        /// use the split screen(VMR-9 Alpha Path) instead of Ellemex Profiled Approach
        /// </summary>
        /// <param name="mediaPlayback">the playback instance</param>
        /// <param name="isEnabled">enable</param>
        public static void SetSplitScreen(this NMPCAdvancedMediaPlaybackClass mediaPlayback, bool isEnabled)
        {
            // Writes the flag straight through. It shares the smart-resize settings interface with
            // UseNonLinearStretch, EnableSmartResize and SetEnhancedResizeSharpness.
            using (AutoComPtr<INMPCSASmartResize> smartResize = mediaPlayback.RequestSettingsInterface<INMPCSASmartResize>())
            {
                smartResize.Ptr.SmartResizeSplitScreen = isEnabled;
            }
        }

        /// <summary>
        /// enable Enhanced Resize Sharpness
        /// </summary>
        /// <param name="mediaPlayback">the playback instance</param>
        /// <param name="value">Sharpness Value</param>
        public static void SetEnhancedResizeSharpness(this NMPCAdvancedMediaPlaybackClass mediaPlayback, double value)
        {
            using (AutoComPtr<INMPCSASmartResize> smartResize = mediaPlayback.RequestSettingsInterface<INMPCSASmartResize>())
            {
                // The sharpness value is written without any clamping in this method.
                smartResize.Ptr.EnhancedResizeSharpness = value;
            }
        }

        /// <summary>
        /// enable hardware acceleration
        /// </summary>
        /// <param name="mediaPlayback">the playback instance</param>
        /// <param name="isEnabled">enable</param>
        public static void SetHardwareAcceleration(
            this NMPCAdvancedMediaPlaybackClass mediaPlayback, bool isEnabled)
        {
            using (AutoComPtr<INMPCSABasicVideo> basicVideo = mediaPlayback.RequestSettingsInterface<INMPCSABasicVideo>())
            {
                // Direct pass-through of the flag; exceptions from the settings interface reach
                // the caller.
                basicVideo.Ptr.UseHardwareAcceleration = isEnabled;
            }
        }

        /// <summary>
        /// set Deinterlacing
        /// </summary>
        /// <param name="mediaPlayback">the playback instance</param>
        /// <param name="mode">deinterlace mode</param>
        public static void SetDeinterlacing(
            this NMPCAdvancedMediaPlaybackClass mediaPlayback, string mode)
        {
            using (AutoComPtr<INMPCSADeinterlacing> deinterlacing = mediaPlayback.RequestSettingsInterface<INMPCSADeinterlacing>())
            {
                // The mode is an engine setting name, written as given; the name is not checked
                // against any list here.
                deinterlacing.Ptr.DeinterlacingMode = mode;
            }
        }

        /// <summary>
        /// set AudioOutput Mode
        /// </summary>
        /// <param name="mediaPlayback">the playback instance</param>
        /// <param name="mode">AudioOutput Mode</param>
        public static void SetAudioOutputMode(this NMPCAdvancedMediaPlaybackClass mediaPlayback, AudioOutputMode mode)
        {
            using (AutoComPtr<INMPCSAAudioRemix> audioRemix = mediaPlayback.RequestSettingsInterface<INMPCSAAudioRemix>())
            {
                // Every branch writes the same three settings: preferred output hardware, downmix
                // mode and upmix mode. The four named modes use fixed triplets. Any other
                // AudioOutputMode value goes to the default branch, which mirrors the system
                // speaker configuration. There is no catch, so a failing write leaves any earlier
                // writes in place and throws.
                switch (mode)
                {
                    // Two-channel hardware, paired with the surround downmix mode and the default
                    // upmix mode.
                    case AudioOutputMode.NeroSurround20:
                        audioRemix.Ptr.PreferredOutputHardware = "NMPC.Settings.Value.Preferred.Output.Hardware.Two.Channel..{48DC5550-04C7-4639-B4B5-C692C93B3676";
                        audioRemix.Ptr.DownmixMode = "NMPC.Settings.Value.Downmix.Mode.Ellemex.Surround..{07438BAD-3A53-42a4-AC22-E8C7885EBE26}";
                        audioRemix.Ptr.UpmixMode = "NMPC.Settings.Value.Upmix.Mode.Default..{8C5381D4-CAC4-44df-B2DA-CC0F1A7BD73F}";
                        break;
                    // The six-channel and eight-channel modes share the default downmix and the
                    // surround upmix; only the hardware name differs between them.
                    case AudioOutputMode.NeroSurround51:
                        audioRemix.Ptr.PreferredOutputHardware = "NMPC.Settings.Value.Preferred.Output.Hardware.Six.Channel..{CB23104F-B945-4bbc-81CF-609D96971D70}";
                        audioRemix.Ptr.DownmixMode = "NMPC.Settings.Value.Downmix.Mode.Default..{A4FFF17F-5948-4bff-9921-D88E6993DCA9}";
                        audioRemix.Ptr.UpmixMode = "NMPC.Settings.Value.Upmix.Mode.Ellemex.Surround..{C5EE77F7-E322-47ec-944C-A20BE114E0AB}";
                        break;
                    case AudioOutputMode.NeroSurround71:
                        audioRemix.Ptr.PreferredOutputHardware = "NMPC.Settings.Value.Preferred.Output.Hardware.Eight.Channel..{983C47AA-5A67-4b61-835F-5DE01B8D178E}";
                        audioRemix.Ptr.DownmixMode = "NMPC.Settings.Value.Downmix.Mode.Default..{A4FFF17F-5948-4bff-9921-D88E6993DCA9}";
                        audioRemix.Ptr.UpmixMode = "NMPC.Settings.Value.Upmix.Mode.Ellemex.Surround..{C5EE77F7-E322-47ec-944C-A20BE114E0AB}";
                        break;
                    // Digital output keeps both mix modes at their defaults.
                    case AudioOutputMode.SPDIF:
                        audioRemix.Ptr.PreferredOutputHardware = "NMPC.Settings.Value.Preferred.Output.Hardware.Spdif..{6AAD389E-D722-474f-B44C-BFF5A0F2D439}";
                        audioRemix.Ptr.DownmixMode = "NMPC.Settings.Value.Downmix.Mode.Default..{A4FFF17F-5948-4bff-9921-D88E6993DCA9}";
                        audioRemix.Ptr.UpmixMode = "NMPC.Settings.Value.Upmix.Mode.Default..{8C5381D4-CAC4-44df-B2DA-CC0F1A7BD73F}";
                        break;
                    default:
                        // The system-settings view comes from casting the same remix object,
                        // without a null check. If the object lacks that interface, the next line
                        // raises NullReferenceException, which reaches the caller because there is
                        // no catch. The speaker configuration is then compared by exact string
                        // match, branch by branch from top to bottom.
                        INMPCSAAudioRemixSystemSettings systemSetting = audioRemix.Ptr as INMPCSAAudioRemixSystemSettings;
                        if (systemSetting.SystemSpeakerConfig.Equals("NMPC.Settings.Value.Preferred.Output.Hardware.Spdif..{6AAD389E-D722-474f-B44C-BFF5A0F2D439}"))
                        {
                            audioRemix.Ptr.PreferredOutputHardware = "NMPC.Settings.Value.Preferred.Output.Hardware.Spdif..{6AAD389E-D722-474f-B44C-BFF5A0F2D439}";
                            audioRemix.Ptr.DownmixMode = "NMPC.Settings.Value.Downmix.Mode.Default..{A4FFF17F-5948-4bff-9921-D88E6993DCA9}";
                            audioRemix.Ptr.UpmixMode = "NMPC.Settings.Value.Upmix.Mode.Default..{8C5381D4-CAC4-44df-B2DA-CC0F1A7BD73F}";
                        }
                        else if (systemSetting.SystemSpeakerConfig.Equals("NMPC.Settings.Value.Preferred.Output.Hardware.Eight.Channel..{983C47AA-5A67-4b61-835F-5DE01B8D178E}"))
                        {
                            // This mirrored eight-channel branch uses the surround downmix, unlike
                            // the explicit eight-channel case above, which uses the default
                            // downmix. The mirrored six-channel branch below differs from its
                            // explicit case in the same way.
                            audioRemix.Ptr.PreferredOutputHardware = "NMPC.Settings.Value.Preferred.Output.Hardware.Eight.Channel..{983C47AA-5A67-4b61-835F-5DE01B8D178E}";
                            audioRemix.Ptr.DownmixMode = "NMPC.Settings.Value.Downmix.Mode.Ellemex.Surround..{07438BAD-3A53-42a4-AC22-E8C7885EBE26}";
                            audioRemix.Ptr.UpmixMode = "NMPC.Settings.Value.Upmix.Mode.Ellemex.Surround..{C5EE77F7-E322-47ec-944C-A20BE114E0AB}";
                        }
                        else if (systemSetting.SystemSpeakerConfig.Equals("NMPC.Settings.Value.Preferred.Output.Hardware.Six.Channel..{CB23104F-B945-4bbc-81CF-609D96971D70}"))
                        {
                            audioRemix.Ptr.PreferredOutputHardware = "NMPC.Settings.Value.Preferred.Output.Hardware.Six.Channel..{CB23104F-B945-4bbc-81CF-609D96971D70}";
                            audioRemix.Ptr.DownmixMode = "NMPC.Settings.Value.Downmix.Mode.Ellemex.Surround..{07438BAD-3A53-42a4-AC22-E8C7885EBE26}";
                            audioRemix.Ptr.UpmixMode = "NMPC.Settings.Value.Upmix.Mode.Ellemex.Surround..{C5EE77F7-E322-47ec-944C-A20BE114E0AB}";
                        }
                        else if (systemSetting.SystemSpeakerConfig.Equals("NMPC.Settings.Value.Preferred.Output.Hardware.220..{9AD0B8AB-EE93-4e67-8F3A-856185F8A240}"))
                        {
                            // The configurations named 220 and 310 get the same surround downmix
                            // and surround upmix as the multichannel branches.
                            audioRemix.Ptr.PreferredOutputHardware = "NMPC.Settings.Value.Preferred.Output.Hardware.220..{9AD0B8AB-EE93-4e67-8F3A-856185F8A240}";
                            audioRemix.Ptr.DownmixMode = "NMPC.Settings.Value.Downmix.Mode.Ellemex.Surround..{07438BAD-3A53-42a4-AC22-E8C7885EBE26}";
                            audioRemix.Ptr.UpmixMode = "NMPC.Settings.Value.Upmix.Mode.Ellemex.Surround..{C5EE77F7-E322-47ec-944C-A20BE114E0AB}";
                        }
                        else if (systemSetting.SystemSpeakerConfig.Equals("NMPC.Settings.Value.Preferred.Output.Hardware.310..{8BBDDF54-BBA2-4bdd-8FBD-0F700B8152E7}"))
                        {
                            audioRemix.Ptr.PreferredOutputHardware = "NMPC.Settings.Value.Preferred.Output.Hardware.310..{8BBDDF54-BBA2-4bdd-8FBD-0F700B8152E7}";
                            audioRemix.Ptr.DownmixMode = "NMPC.Settings.Value.Downmix.Mode.Ellemex.Surround..{07438BAD-3A53-42a4-AC22-E8C7885EBE26}";
                            audioRemix.Ptr.UpmixMode = "NMPC.Settings.Value.Upmix.Mode.Ellemex.Surround..{C5EE77F7-E322-47ec-944C-A20BE114E0AB}";
                        }
                        else if (systemSetting.SystemSpeakerConfig.Equals("NMPC.Settings.Value.Preferred.Output.Hardware.Two.Channel..{48DC5550-04C7-4639-B4B5-C692C93B3676"))
                        {
                            // The two-channel configuration, and the headphone configuration after
                            // it, use the surround downmix with the default upmix, matching the
                            // explicit two-channel mode.
                            audioRemix.Ptr.PreferredOutputHardware = "NMPC.Settings.Value.Preferred.Output.Hardware.Two.Channel..{48DC5550-04C7-4639-B4B5-C692C93B3676";
                            audioRemix.Ptr.DownmixMode = "NMPC.Settings.Value.Downmix.Mode.Ellemex.Surround..{07438BAD-3A53-42a4-AC22-E8C7885EBE26}";
                            audioRemix.Ptr.UpmixMode = "NMPC.Settings.Value.Upmix.Mode.Default..{8C5381D4-CAC4-44df-B2DA-CC0F1A7BD73F}";
                        }
                        else if (systemSetting.SystemSpeakerConfig.Equals("NMPC.Settings.Value.Preferred.Output.Hardware.Headphone..{187DDBD1-F5A8-422f-B4EC-A60F14BFCD74}"))
                        {
                            audioRemix.Ptr.PreferredOutputHardware = "NMPC.Settings.Value.Preferred.Output.Hardware.Headphone..{187DDBD1-F5A8-422f-B4EC-A60F14BFCD74}";
                            audioRemix.Ptr.DownmixMode = "NMPC.Settings.Value.Downmix.Mode.Ellemex.Surround..{07438BAD-3A53-42a4-AC22-E8C7885EBE26}";
                            audioRemix.Ptr.UpmixMode = "NMPC.Settings.Value.Upmix.Mode.Default..{8C5381D4-CAC4-44df-B2DA-CC0F1A7BD73F}";
                        }
                        else
                        {
                            // Any unlisted or empty speaker configuration falls back to the
                            // default hardware, with default downmix and default upmix.
                            audioRemix.Ptr.PreferredOutputHardware = "NMPC.Settings.Value.Preferred.Output.Hardware.Default..{CCFED861-AA06-49e0-A084-BDFCCC1B384D}";
                            audioRemix.Ptr.DownmixMode = "NMPC.Settings.Value.Downmix.Mode.Default..{A4FFF17F-5948-4bff-9921-D88E6993DCA9}";
                            audioRemix.Ptr.UpmixMode = "NMPC.Settings.Value.Upmix.Mode.Default..{8C5381D4-CAC4-44df-B2DA-CC0F1A7BD73F}";
                        }
                        break;
                }
            }
        }

        /// <summary>
        /// get system speaker config settings
        /// </summary>
        /// <param name="mediaPlayback">the playback instance</param>
        /// <returns>the system speaker config string</returns>
        [SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes",
        Justification = "exception doesn't matter")]
        public static string SystemSpeakerConfigSetting(this NMPCAdvancedMediaPlaybackClass mediaPlayback)
        {
            // Returns the system speaker configuration string. It returns "" instead when the
            // settings interface is unavailable, when the remix object lacks the system-settings
            // interface, or when any call throws. Because "" also stands for failure, an empty
            // result does not prove that the engine reported an empty configuration.
            try
            {
                using (AutoComPtr<INMPCSAAudioRemix> audioRemix = mediaPlayback.RequestSettingsInterface<INMPCSAAudioRemix>())
                {
                    INMPCSAAudioRemixSystemSettings systemSetting = audioRemix.Ptr as INMPCSAAudioRemixSystemSettings;
                    if (systemSetting != null)
                    {
                        return systemSetting.SystemSpeakerConfig;
                    }
                }
            }
            catch (Exception exception)
            {
                MHStackTrace.Instance.Trace(exception);
            }

            return "";
        }

        /// <summary>
        /// judge whether system speaker config settings is digital audio settings
        /// </summary>
        /// <param name="mediaPlayback">the playback instance</param>
        /// <returns>whether it's the system speaker config string</returns>
        public static bool IsDefaultDigitalAudioSetting(this NMPCAdvancedMediaPlaybackClass mediaPlayback)
        {
            // True only for an exact match with the SPDIF hardware name. The "" fallback from
            // SystemSpeakerConfigSetting makes every failure there read as false here.
            return mediaPlayback.SystemSpeakerConfigSetting().Equals("NMPC.Settings.Value.Preferred.Output.Hardware.Spdif..{6AAD389E-D722-474f-B44C-BFF5A0F2D439}");
        }

        /// <summary>
        /// Set the Dynamic Range Control
        /// </summary>
        /// <param name="mediaPlayback">the playback instance</param>
        /// <param name="mode">mode</param>
        /// <param name="level">level</param>
        public static void SetDynamicRangeControl(
            this NMPCAdvancedMediaPlaybackClass mediaPlayback, string mode, int level)
        {
            using (AutoComPtr<INMPCSAAudioDrc> audioDrc = mediaPlayback.RequestSettingsInterface<INMPCSAAudioDrc>())
            {
                // A null or empty mode keeps the current dynamic range mode and changes only the
                // level.
                if (!string.IsNullOrEmpty(mode))
                {
                    audioDrc.Ptr.Mode = mode;
                }
                // The single level is written to both ScaleLow and ScaleHigh; for example, level
                // 50 sets both to 50.
                audioDrc.Ptr.ScaleLow = level;
                audioDrc.Ptr.ScaleHigh = level;
            }
        }

        /// <summary>
        /// Set AudioPostProcessing
        /// </summary>
        /// <param name="mediaPlayback">the playback instance</param>
        /// <param name="isDisabled">whether it's Basic mode</param>
        public static void SetAudioPostProcessing(this NMPCAdvancedMediaPlaybackClass mediaPlayback, bool isDisabled)
        {
            // Only the disabled case changes anything, switching both mix settings to the basic
            // mode names. Passing false does not restore earlier modes, so the mix settings stay
            // as last written, for example by SetAudioOutputMode.
            if (isDisabled)
            {
                using (AutoComPtr<INMPCSAAudioRemix> audioRemix = mediaPlayback.RequestSettingsInterface<INMPCSAAudioRemix>())
                {
                    audioRemix.Ptr.DownmixMode = "NMPC.Settings.Value.Downmix.Mode.Basic..{4E288968-84F6-45b9-A91C-4839EACFD073}";
                    audioRemix.Ptr.UpmixMode = "NMPC.Settings.Value.Downmix.Mode.Basic..{C03482B0-C230-4419-BB21-D462CA28B0B2}";
                }
            }
        }
        #endregion

        #region Render Target
        /// <summary>
        /// Sets the display area.
        /// </summary>
        /// <param name="mediaPlayback">the playback instance</param>
        /// <param name="x">X coordinate</param>
        /// <param name="y">Y coordinate</param>
        /// <param name="width">width</param>
        /// <param name="height">height</param>
        public static void SetDisplayArea(
            this NMPCAdvancedMediaPlaybackClass mediaPlayback, int x, int y, int width, int height)
        {
            // The coordinates go straight to the video window control without validation. An
            // unsupported control leaves Ptr null, and the resulting exception reaches the caller.
            using (AutoComPtr<INMPCRTVideoWindow> renderingTarget = mediaPlayback.RequestRuntimeControlInterface<INMPCRTVideoWindow>())
            {
                renderingTarget.Ptr.SetDisplayArea(x, y, width, height);
            }
        }

        /// <summary>
        /// set place to display the rendering
        /// </summary>
        /// <param name="mediaPlayback">the playback instance</param>
        /// <param name="targetWindow">window handle</param>
        public static void SetTarget(this NMPCAdvancedMediaPlaybackClass mediaPlayback, IntPtr targetWindow)
        {
            // A zero handle returns before any interface is requested, so no call reaches the
            // engine in that case.
            if (targetWindow == IntPtr.Zero)
            {
                // having this check here prevents test failure with the following error messgae.
                // Invalid handle to rendering window.
                return;
            }

            // Any non-zero handle is passed on as is; the engine's response to a stale or invalid
            // handle is not caught here.
            using (AutoComPtr<INMPCRTVideoWindow> renderingTarget = mediaPlayback.RequestRuntimeControlInterface<INMPCRTVideoWindow>())
            {
                renderingTarget.Ptr.SetWindowHandle(targetWindow);
            }
        }

        /// <summary>
        /// Passes a WPF Size to the D3D9 surface-rendering control as a native tagSIZE. The int
        /// casts truncate toward zero, so 1920.9 by 1080.4 becomes 1920 by 1080.
        /// </summary>
        public static void SetReferenceResolution(this NMPCAdvancedMediaPlaybackClass mediaPlayback, Size resolution)
        {
            using (AutoComPtr<INMPCRTD3D9SurfaceRendering> renderingTarget = mediaPlayback.RequestRuntimeControlInterface<INMPCRTD3D9SurfaceRendering>())
            {
                tagSIZE size = new tagSIZE();
                size.cx = (int)resolution.Width;
                size.cy = (int)resolution.Height;
                renderingTarget.Ptr.SetReferenceResolution(size);
            }
        }

        /// <summary>
        /// Notifies the display changed.
        /// </summary>
        /// <param name="mediaPlayback">the playback instance</param>
        public static void DisplayChanged(this NMPCAdvancedMediaPlaybackClass mediaPlayback)
        {
            // Notification only: it tells the display control that the display changed, returns
            // nothing, and lets failures propagate. The three window notifications below follow
            // the same pattern.
            using (AutoComPtr<INMPCRTDisplayControl> displayControl = mediaPlayback.RequestRuntimeControlInterface<INMPCRTDisplayControl>())
            {
                displayControl.Ptr.DisplayChanged();
            }
        }

        /// <summary>
        /// Notifies the repaint window requested.
        /// </summary>
        /// <param name="mediaPlayback">the playback instance</param>
        public static void NotifyRepaintWindow(this NMPCAdvancedMediaPlaybackClass mediaPlayback)
        {
            // Forwards a repaint request to the display control's RepaintWindow.
            using (AutoComPtr<INMPCRTDisplayControl> displayControl = mediaPlayback.RequestRuntimeControlInterface<INMPCRTDisplayControl>())
            {
                displayControl.Ptr.RepaintWindow();
            }
        }

        /// <summary>
        /// Forwards to the display control's MoveWindow with no arguments. Like the other
        /// notifications here, it has no catch.
        /// </summary>
        public static void NotifyWindowPositionChanged(this NMPCAdvancedMediaPlaybackClass mediaPlayback)
        {
            using (AutoComPtr<INMPCRTDisplayControl> displayControl = mediaPlayback.RequestRuntimeControlInterface<INMPCRTDisplayControl>())
            {
                displayControl.Ptr.MoveWindow();
            }
        }

        /// <summary>
        /// Notifies the resize window.
        /// </summary>
        /// <param name="mediaPlayback">the playback instance</param>
        public static void NotifyResizeWindow(this NMPCAdvancedMediaPlaybackClass mediaPlayback)
        {
            // Forwards to the display control's ResizeWindow with no arguments, using the same
            // pattern as the notifications above.
            using (AutoComPtr<INMPCRTDisplayControl> displayControl = mediaPlayback.RequestRuntimeControlInterface<INMPCRTDisplayControl>())
            {
                displayControl.Ptr.ResizeWindow();
            }
        }
        #endregion

        #region Hierarchy Navigation
        /// <summary>
        /// judge whether the playback is in a interactive menu
        /// </summary>
        /// <param name="mediaPlayback">the playback instance</param>
        /// <returns>whether the phayback is in a interactive menu</returns>
        [SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes",
        Justification = "exception doesn't matter")]
        public static bool IsMenuActive(this NMPCAdvancedMediaPlaybackClass mediaPlayback)
        {
            try
            {
                using (AutoComPtr<INMPCRTMenuSelection> menuSelection = mediaPlayback.RequestRuntimeControlInterface<INMPCRTMenuSelection>())
                {
                    // Menu detection takes two steps. A true IsInMenu counts as an active menu.
                    if (!menuSelection.Ptr.IsInMenu())
                    {
                        // The navigation interface is requested only when IsInMenu is false. In
                        // that case, a navigation button count above zero also counts as an active
                        // menu.
                        using (AutoComPtr<INMPCRTNavigation> navigation = mediaPlayback.RequestRuntimeControlInterface<INMPCRTNavigation>())
                        {
                            return (navigation.Ptr.NavigationGetButtonsCount() > 0);
                        }
                    }

                    return true;
                }
            }
            catch (Exception exception)
            {
                MHStackTrace.Instance.Trace(exception);
                // Errors, including an unsupported menu or navigation interface, read as "no
                // menu". GetCurrentAudioCodecInfo relies on this when it decides whether to check
                // the audio element count.
                return false;
            }
        }

        /// <summary>
        /// Back to the place where the video is paused by user before switching to the menu.
        /// </summary>
        /// <param name="mediaPlayback">the playback instance</param>
        /// <returns>whether success</returns>
        [SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes",
        Justification = "exception doesn't matter")]
        public static bool Resume(this NMPCAdvancedMediaPlaybackClass mediaPlayback)
        {
            try
            {
                using (AutoComPtr<INMPCRTMenuSelection2> menuSelection2 = mediaPlayback.RequestRuntimeControlInterface<INMPCRTMenuSelection2>())
                {
                    // CanResume guards the Resume call, so media without resume support returns
                    // false rather than an engine error. True means Resume was issued and did not
                    // throw.
                    if (menuSelection2.Ptr.CanResume())
                    {
                        menuSelection2.Ptr.Resume();
                        return true;
                    }
                    else
                    {
                        // current media doesn't support RESUME
                        return false;
                    }
                }
            }
            catch (Exception exception)
            {
                MHStackTrace.Instance.Trace(exception);
                return false;
            }
        }

        /// <summary>
        /// Determines whether [it is able to select root menu]
        /// </summary>
        /// <param name="mediaPlayback">the playback instance</param>
        /// <returns>whether able to select the root menu</returns>
        [SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes",
            Justification = "exception doesn't matter")]
        public static bool CanSelectRootMenu(this NMPCAdvancedMediaPlaybackClass mediaPlayback)
        {
            // Asks the engine whether the root menu name can be selected right now. Failures and
            // unsupported interfaces read as false, the same as in the title and return checks
            // below.
            try
            {
                using (AutoComPtr<INMPCRTMenuSelection2> menuSelection2 = mediaPlayback.RequestRuntimeControlInterface<INMPCRTMenuSelection2>())
                {
                    return menuSelection2.Ptr.CanSelectMenu("NMPC.Menu.Root..{503EF12F-E217-473d-B539-826753F21355}");
                }
            }
            catch (Exception exception)
            {
                MHStackTrace.Instance.Trace(exception);
                return false;
            }
        }

        /// <summary>
        /// Determines whether [is able to select title menu]
        /// </summary>
        /// <param name="mediaPlayback">the playback instance</param>
        /// <returns>whether able to select the title menu</returns>
        [SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes",
            Justification = "exception doesn't matter")]
        public static bool CanSelectTitleMenu(this NMPCAdvancedMediaPlaybackClass mediaPlayback)
        {
            // Runs the same check as CanSelectRootMenu, for the title menu name.
            try
            {
                using (AutoComPtr<INMPCRTMenuSelection2> menuSelection2 = mediaPlayback.RequestRuntimeControlInterface<INMPCRTMenuSelection2>())
                {
                    return menuSelection2.Ptr.CanSelectMenu("NMPC.Menu.Title..{3BDAB908-FE51-418b-BBAE-4DBB0C3372B4}");
                }
            }
            catch (Exception exception)
            {
                MHStackTrace.Instance.Trace(exception);
                return false;
            }
        }
        /// <summary>
        /// Determines whether [it is able to return menu]
        /// </summary>
        /// <param name="mediaPlayback">the playback instance</param>
        /// <returns>whether able to return the menu</returns>
        [SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes",
            Justification = "exception doesn't matter")]
        public static bool CanReturnMenu(this NMPCAdvancedMediaPlaybackClass mediaPlayback)
        {
            // Runs the same check as CanSelectRootMenu, for the return menu name.
            try
            {
                using (AutoComPtr<INMPCRTMenuSelection2> menuSelection2 = mediaPlayback.RequestRuntimeControlInterface<INMPCRTMenuSelection2>())
                {
                    return menuSelection2.Ptr.CanSelectMenu("NMPC.Menu.Return..{C8E31A06-7833-43db-819C-6715E26585C2}");
                }
            }
            catch (Exception exception)
            {
                MHStackTrace.Instance.Trace(exception);
                return false;
            }
        }

        /// <summary>
        /// switch to the root menu
        /// </summary>
        /// <param name="mediaPlayback">the playback instance</param>
        [SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes",
            Justification = "exception doesn't matter")]
        public static void GoToRootMenu(this NMPCAdvancedMediaPlaybackClass mediaPlayback)
        {
            try
            {
                using (AutoComPtr<INMPCRTMenuSelection2> menuSelection2 = mediaPlayback.RequestRuntimeControlInterface<INMPCRTMenuSelection2>())
                {
                    // The root menu is selected only when it is selectable and playback is not
                    // already in a menu, so calling this while a menu is showing does nothing.
                    // Errors are traced and swallowed, and the caller gets no result.
                    if (menuSelection2.Ptr.CanSelectMenu("NMPC.Menu.Root..{503EF12F-E217-473d-B539-826753F21355}") && !menuSelection2.Ptr.IsInMenu())
                    {
                        menuSelection2.Ptr.SelectMenu("NMPC.Menu.Root..{503EF12F-E217-473d-B539-826753F21355}");
                    }
                }
            }
            catch (Exception exception)
            {
                MHStackTrace.Instance.Trace(exception);
            }
        }
        /// <summary>
        /// switch to the title menu
        /// </summary>
        /// <param name="mediaPlayback">the playback instance</param>
        [SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes",
            Justification = "exception doesn't matter")]
        public static void GoToTitleMenu(this NMPCAdvancedMediaPlaybackClass mediaPlayback)
        {
            try
            {
                using (AutoComPtr<INMPCRTMenuSelection2> menuSelection2 = mediaPlayback.RequestRuntimeControlInterface<INMPCRTMenuSelection2>())
                {
                    // Unlike GoToRootMenu, there is no IsInMenu check, so the title menu can be
                    // selected while another menu is showing.
                    if (menuSelection2.Ptr.CanSelectMenu("NMPC.Menu.Title..{3BDAB908-FE51-418b-BBAE-4DBB0C3372B4}"))
                    {
                        menuSelection2.Ptr.SelectMenu("NMPC.Menu.Title..{3BDAB908-FE51-418b-BBAE-4DBB0C3372B4}");
                    }
                }
            }
            catch (Exception exception)
            {
                MHStackTrace.Instance.Trace(exception);
            }
        }

        /// <summary>
        /// switch to the Return menu which could go back to the menu hierarchy accordingly
        /// </summary>
        /// <param name="mediaPlayback">the playback instance</param>
        [SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes",
            Justification = "exception doesn't matter")]
        public static void ReturnToMenu(this NMPCAdvancedMediaPlaybackClass mediaPlayback)
        {
            try
            {
                using (AutoComPtr<INMPCRTMenuSelection2> menuSelection2 = mediaPlayback.RequestRuntimeControlInterface<INMPCRTMenuSelection2>())
                {
                    // Return-menu selection uses the same guard as the title menu: a selectability
                    // check only, with errors traced and dropped.
                    if (menuSelection2.Ptr.CanSelectMenu("NMPC.Menu.Return..{C8E31A06-7833-43db-819C-6715E26585C2}"))
                    {
                        menuSelection2.Ptr.SelectMenu("NMPC.Menu.Return..{C8E31A06-7833-43db-819C-6715E26585C2}");
                    }
                }
            }
            catch (Exception exception)
            {
                MHStackTrace.Instance.Trace(exception);
            }
        }
        /// <summary>
        /// Determines whether this instance can resume.
        /// </summary>
        /// <param name="mediaPlayback">the playback instance</param>
        /// <returns>whether this menu able to resume back playing</returns>
        [SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes",
            Justification = "exception doesn't matter")]
        public static bool CanResume(this NMPCAdvancedMediaPlaybackClass mediaPlayback)
        {
            try
            {
                using (AutoComPtr<INMPCRTMenuSelection2> menuSelection2 = mediaPlayback.RequestRuntimeControlInterface<INMPCRTMenuSelection2>())
                {
                    // This is a plain query of the resume capability; Resume above repeats the
                    // same check before acting.
                    return menuSelection2.Ptr.CanResume();
                }
            }
            catch (Exception exception)
            {
                MHStackTrace.Instance.Trace(exception);
                return false;
            }
        }

        /// <summary>
        /// Determines whether this instance has root menu.
        /// </summary>
        /// <param name="mediaPlayback">the playback instance</param>
        /// <returns>whether this media has root menu</returns>
        [SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes",
            Justification = "exception doesn't matter")]
        public static bool IsRootMenuExisting(this NMPCAdvancedMediaPlaybackClass mediaPlayback)
        {
            // Walks the engine's menu list and matches the root menu name by ordinal comparison,
            // ignoring case. An empty list, no match or any error gives false.
            try
            {
                using (AutoComPtr<INMPCRTMenuSelection2> menuSelection2 = mediaPlayback.RequestRuntimeControlInterface<INMPCRTMenuSelection2>())
                using (AutoComPtr<INMCFConstStringList> rootList = new AutoComPtr<INMCFConstStringList>(menuSelection2.Ptr.GetMenuList()))
                {
                    // GetCount is called again on every iteration, and items are compared in list
                    // order until the first match.
                    for(int i = 0; i < rootList.Ptr.GetCount(); i++)
                    {
                        if (string.Compare(rootList.Ptr.GetItem(i), "NMPC.Menu.Root..{503EF12F-E217-473d-B539-826753F21355}", StringComparison.OrdinalIgnoreCase) == 0)
                        {
                            return true;
                        }
                    }
                }

                return false;

            }
            catch (Exception exception)
            {
                MHStackTrace.Instance.Trace(exception);
                return false;
            }
        }

        /// <summary>
        /// Determines whether this instance has title menu.
        /// </summary>
        /// <param name="mediaPlayback">the playback instance</param>
        /// <returns>whether this media has title menu</returns>
        [SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes",
            Justification = "exception doesn't matter")]
        public static bool IsTitleMenuExisting(this NMPCAdvancedMediaPlaybackClass mediaPlayback)
        {
            try
            {
                // Runs the same scan as IsRootMenuExisting for the title menu name; the variable
                // named rootList holds the whole menu list here as well.
                using (AutoComPtr<INMPCRTMenuSelection2> menuSelection2 = mediaPlayback.RequestRuntimeControlInterface<INMPCRTMenuSelection2>())
                using (AutoComPtr<INMCFConstStringList> rootList = new AutoComPtr<INMCFConstStringList>(menuSelection2.Ptr.GetMenuList()))
                {
                    for(int i = 0; i < rootList.Ptr.GetCount(); i++)
                    {
                        if (string.Compare(rootList.Ptr.GetItem(i), "NMPC.Menu.Title..{3BDAB908-FE51-418b-BBAE-4DBB0C3372B4}", StringComparison.OrdinalIgnoreCase) == 0)
                        {
                            return true;
                        }
                    }
                }

                return false;

            }
            catch (Exception exception)
            {
                MHStackTrace.Instance.Trace(exception);
                return false;
            }
        }
        #endregion

        #region Stream Information
        /// <summary>
        /// Gets the video streams info
        /// </summary>
        /// <param name="mediaPlayback">the playback instance</param>
        /// <returns>the videostream info array</returns>
         [SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes",
            Justification = "exception doesn't matter")]
        public static ICollectionView GetVideoStreams(this NMPCAdvancedMediaPlaybackClass mediaPlayback)
        {
            // The list holds at most one entry, describing the stream reported by the codec info.
            // On any failure it stays empty and is still turned into a view.
            IList<VideoStreamInfo> videoStreamList = new List<VideoStreamInfo>();
            try
            {
                using (AutoComPtr<INMPCRTVideoCodecInfo> videoCodecInfo = mediaPlayback.RequestRuntimeControlInterface<INMPCRTVideoCodecInfo>())
                using (AutoComPtr<INMPCRTVideoStreamInfo> videoStreamInfo = new AutoComPtr<INMPCRTVideoStreamInfo>(videoCodecInfo.Ptr.GetVideoStreamInfo()))
                {
                    var videoStream = new VideoStreamInfo();
                    var coding = videoStreamInfo.Ptr.GetStreamType();
                    // The stream type is converted by its raw numeric value, without the offset
                    // that GetCurrentVideoStreamInfo applies, so the two methods can report
                    // different Coding values for the same stream. A value with no matching
                    // VideoCoding becomes default(VideoCoding).
                    videoStream.Coding = ((int)coding).Int32ConvertEnumType<VideoCoding>();
                    var resolution = videoStreamInfo.Ptr.GetNativeResolution();
                    // The native resolution is copied from whole-pixel width and height into a WPF
                    // Size.
                    videoStream.Resolution = new Size(resolution.cx, resolution.cy);
                    videoStream.FrameRate = videoStreamInfo.Ptr.GetStreamFrameRate();
                    // The stream frame rate and the playback frame rate are read separately from
                    // the engine. The two can differ when output frame-rate conversion is active.
                    videoStream.OutputFrameRate = videoStreamInfo.Ptr.GetPlaybackFrameRate();
                    videoStreamList.Add(videoStream);
                }
            }
            catch (Exception exception)
            {
                MHStackTrace.Instance.Trace(exception);
            }

            // The view is built with current index 0, even when the list is empty because of a
            // failure.
            return videoStreamList.GetNewView(0);
        }

        /// <summary>
        /// Convert the source int to the specified enum Type, return the default of the target enum type if parameter is invalid
        /// </summary>
        /// <returns>The enum type to convert to.</returns>
        /// <param name="source">Source int.</param>
        public static T Int32ConvertEnumType<T>(this int source)
        {
            // Enum.IsDefined needs T to be an enum whose underlying type matches int; otherwise it
            // throws ArgumentException, which is not caught here.
            if (Enum.IsDefined(typeof(T), source))
            {
                // A defined value is parsed back from its invariant decimal text. For example, 12
                // becomes "12", which becomes the member with value 12.
                return (T)Enum.Parse(typeof(T), source.ToString(CultureInfo.InvariantCulture));
            }

            // An undefined number, including a combination of flag members, returns default(T).
            // That is the enum's zero value, whether or not a member is defined as zero.
            return default(T);
        }

        /// <summary>
        /// Gets the current Video StreamInfo
        /// </summary>
        /// <param name="mediaPlayback">the playback instance</param>
        /// <returns>the videostream info array</returns>
        [SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes",
            Justification = "exception doesn't matter")]
        public static VideoStreamInfo? GetCurrentVideoStreamInfo(
            this NMPCAdvancedMediaPlaybackClass mediaPlayback)
        {
            try
            {
                using (AutoComPtr<INMPCRTVideoCodecInfo> videoCodecInfo = mediaPlayback.RequestRuntimeControlInterface<INMPCRTVideoCodecInfo>())
                using (AutoComPtr<INMPCRTVideoStreamInfo> videoStreamInfo = new AutoComPtr<INMPCRTVideoStreamInfo>(videoCodecInfo.Ptr.GetVideoStreamInfo()))
                {
                    var videoStream = new VideoStreamInfo();
                    var coding = videoStreamInfo.Ptr.GetStreamType();

                    // H264 & VC1 : avoid NMPC.AudioCoding..{xxxxxxxxxx.10} avoid conflict with NMPC.VideoStreamInfo.StreamType.Dvd {xxxxxx.10}.
                    // Other audios:since NMPC.VideoStreamInfo.StreamType.Unknown.-1  and NMPC.VideoStreamInfo.StreamType.Invalid.-2, +3 before to convert.
                    if (coding == NMPC_VIDEOSTREAMINFO_STREAMTYPE.NMPC_VIDEOSTREAMINFO_STREAMTYPE_MPEG2)
                    {
                        // MPEG2 and WMV9 skip the offset below and map directly, with WMV9
                        // reported as VC1.
                        videoStream.Coding = VideoCoding.MPEG2;
                    }
                    else if (coding == NMPC_VIDEOSTREAMINFO_STREAMTYPE.NMPC_VIDEOSTREAMINFO_STREAMTYPE_WMV9)
                    {
                        videoStream.Coding = VideoCoding.VC1;
                    }
                    else
                    {
                        // Any other stream type is shifted by 11 before conversion. For example, a
                        // raw value of 1 becomes 12 and -1 becomes 10. If the shifted number is
                        // not a defined VideoCoding, the result is default(VideoCoding).
                        videoStream.Coding = ((int)coding + 10 + 1).Int32ConvertEnumType<VideoCoding>();
                    }
                    var resolution = videoStreamInfo.Ptr.GetNativeResolution();
                    videoStream.Resolution = new Size(resolution.cx, resolution.cy);
                    videoStream.FrameRate = videoStreamInfo.Ptr.GetStreamFrameRate();
                    videoStream.OutputFrameRate = videoStreamInfo.Ptr.GetPlaybackFrameRate();
                    return videoStream;
                }
            }
            catch (Exception exception)
            {
                MHStackTrace.Instance.Trace(exception);
                // Any failure, including an unsupported codec-info interface, returns null rather
                // than a partly filled record.
                return null;
            }


        }

        /// <summary>
        /// Gets the audio streams info
        /// </summary>
        /// <param name="mediaPlayback">the playback instance</param>
        /// <returns>the AudioStream info array</returns>
        [SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes",
            Justification = "exception doesn't matter")]
        public static ICollectionView GetAudioStreams(this NMPCAdvancedMediaPlaybackClass mediaPlayback)
        {
            // current starts at -1 and is updated only after a non-empty element count. An empty
            // or failed query therefore passes -1 to GetNewView.
            int current = -1;
            IList<AudioStreamInfo> audioStreamList = new List<AudioStreamInfo>();
            try
            {
                // Audio tracks come from the primary audio element selection. Each index gets its
                // own element-info wrapper, which is disposed before the next index is read.
                using (AutoComPtr<INMPCRTElementSelectionProvider> provider = mediaPlayback.RequestRuntimeControlInterface<INMPCRTElementSelectionProvider>())
                using (AutoComPtr<INMPCRTElementSelection> elementSelection = new AutoComPtr<INMPCRTElementSelection>(provider.Ptr.GetElementSelection("NMPC.ElementSelection.AudioPrimary..{913C1397-C6FE-4C72-906B-75D4D706D646}")))
                {
                    int count = elementSelection.Ptr.GetElementCount();
                    if (count > 0)
                    {
                        current = elementSelection.Ptr.GetCurrentElement();
                        for (int i = 0; i < count; i++)
                        {
                            using (AutoComPtr<INMPCRTElementInfo> elementInfo = new AutoComPtr<INMPCRTElementInfo>(
                                elementSelection.Ptr.GetElementInfo(i)))
                            {
                                var audio = new AudioStreamInfo();
                                // The language lookup has its own try, so an element without a
                                // language ID is still added, with LanguageId left unset, and the
                                // loop continues.
                                try
                                {
                                    audio.LanguageId = elementInfo.Ptr.GetValue(NMPC_ELEMENTINFO_VALUE_TYPE.NMPC_ELEMENTINFO_LANGUAGE_ID) as string;
                                }
                                catch (Exception exception)
                                {
                                    // The error:
                                    // SpeedyAidDivX doesn't support Chinese track
                                    // Call GetValue(NMPC_ELEMENTINFO_VALUE_TYPE.NMPC_ELEMENTINFO_LANGUAGE_ID) failed.
                                    // 0x804D0004 : Call GetValue(NMPC_ELEMENTINFO_VALUE_TYPE.NMPC_ELEMENTINFO_LANGUAGE_ID) failed.
                                    MHStackTrace.Instance.Trace(exception);
                                }
                                // The codec name is read without a local try. A failure here
                                // leaves the loop and lands in the outer catch, so only the
                                // streams added before it are returned. A non-string value becomes
                                // null through the as-cast.
                                audio.AudioFormat = elementInfo.Ptr.GetValue(NMPC_ELEMENTINFO_VALUE_TYPE.NMPC_ELEMENTINFO_AUDIO_CODEC_NAME) as string;
                                // The channel count defaults to 2 in both fallback cases. When the
                                // engine returns null, the initial 2 stays. When the text does not
                                // parse, TryParse sets 0 and the branch restores 2. For example,
                                // "6" gives 6 and "stereo" gives 2.
                                int channelCount = 2;
                                object channelCountValue = elementInfo.Ptr.GetValue(NMPC_ELEMENTINFO_VALUE_TYPE.NMPC_ELEMENTINFO_AUDIO_CHANNELCOUNT);
                                if (null != channelCountValue && !int.TryParse(channelCountValue.ToString(), out channelCount))
                                {
                                    channelCount = 2;
                                }
                                audio.ChannelCount = channelCount;
                                audioStreamList.Add(audio);
                            }
                        }
                    }
                }
            }
            catch (Exception exception)
            {
                MHStackTrace.Instance.Trace(exception);
            }
            // Whatever was collected before any failure is returned, together with the engine's
            // current index or -1.
            return audioStreamList.GetNewView(current);
        }

        /// <summary>
        /// Gets the current Audio Codec Info
        /// </summary>
        /// <param name="mediaPlayback">the playback instance</param>
        /// <returns>the videostream info array</returns>
        [SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes",
            Justification = "exception doesn't matter")]
        public static AudioCodecInfo? GetCurrentAudioCodecInfo(
            this NMPCAdvancedMediaPlaybackClass mediaPlayback)
        {
            try
            {
                // Outside a menu, a selection with no audio elements returns null before any codec
                // interface is touched. Inside a menu, as IsMenuActive reports it, this count
                // check is skipped. Because IsMenuActive returns false on its own errors, the
                // check does run in that case.
                if (!IsMenuActive(mediaPlayback))
                {
                    using (AutoComPtr<INMPCRTElementSelectionProvider> provider = mediaPlayback.RequestRuntimeControlInterface<INMPCRTElementSelectionProvider>())
                    using (AutoComPtr<INMPCRTElementSelection> elementSelection = new AutoComPtr<INMPCRTElementSelection>(provider.Ptr.GetElementSelection("NMPC.ElementSelection.AudioPrimary..{913C1397-C6FE-4C72-906B-75D4D706D646}")))
                    {
                        int count = elementSelection.Ptr.GetElementCount();
                        if (count <= 0)
                        {
                            return null;
                        }
                    }
                }

                // Availability comes next. If the engine reports the last checked audio stream
                // type as unavailable, null is returned and no codec details are read.
                using (AutoComPtr<INMPCRTAudioCodecAvailabilityInfo> audioCodecAvailability = mediaPlayback.RequestRuntimeControlInterface<INMPCRTAudioCodecAvailabilityInfo>())
                {
                    NMPC_AUDIOSTREAMINFO_STREAMTYPE lastType;
                    bool available;
                    audioCodecAvailability.Ptr.GetLastCheckedAudioStreamType(out lastType, out available);
                    if (!available)
                    {
                        return null;
                    }
                }

                using (AutoComPtr<INMPCRTAudioCodecInfo> audioCodecInfo = mediaPlayback.RequestRuntimeControlInterface<INMPCRTAudioCodecInfo>())
                {
                    // The record is filled from two stream infos: the source stream supplies
                    // bitrate, channels and coding, and the output stream supplies channels and
                    // bitrate.
                    AudioCodecInfo audioCodec = new AudioCodecInfo();
                    using (AutoComPtr<INMPCRTAudioStreamInfo> sourceAudioStreamInfo = new AutoComPtr<INMPCRTAudioStreamInfo>(audioCodecInfo.Ptr.GetSourceAudioStreamInfo()))
                    {
                        audioCodec.InputBitrate = sourceAudioStreamInfo.Ptr.GetBitRate();
                        var channelMask = sourceAudioStreamInfo.Ptr.GetChannelMask();
                        // The channel count is derived from the channel bit mask through
                        // GetChannelCount rather than read as a number.
                        audioCodec.InputChannelCount = GetChannelCount(channelMask);
                        var audioType = sourceAudioStreamInfo.Ptr.GetStreamType();
                        // Input and output coding are both set from the source stream type in one
                        // chained assignment. The output stream info is not asked for its type.
                        audioCodec.InputAudioCoding = audioCodec.OutputAudioCoding = ((int)audioType).Int32ConvertEnumType<AudioCoding>();
                    }

                    using (AutoComPtr<INMPCRTAudioStreamInfo> outputAudioStreamInfo = new AutoComPtr<INMPCRTAudioStreamInfo>(audioCodecInfo.Ptr.GetOutputAudioStreamInfo()))
                    {
                        // Output channels are counted the same way, from the output stream's mask.
                        audioCodec.OutputChannelCount = GetChannelCount(outputAudioStreamInfo.Ptr.GetChannelMask());
                        audioCodec.OutputBitrate = outputAudioStreamInfo.Ptr.GetBitRate();
                    }
                    return audioCodec;
                }
            }
            catch (Exception exception)
            {
                MHStackTrace.Instance.Trace(exception);
                // Any failure in the three stages returns null, so callers cannot tell "no audio",
                // "codec unavailable" and "error" apart.
                return null;
            }
        }

        private static int GetChannelCount(int channelMask)
        {
            int count = 0;
            // Counts the set bits of a positive mask by adding the lowest bit and shifting right
            // until the mask is zero. For example, 0x3F gives 6, 0x3 gives 2 and 0x60F gives 6.
            // Zero and any negative mask give 0, because the loop body never runs.
            for (; channelMask > 0; channelMask >>= 1)
            {
                // Count LSB only, channel mask format ref to XAUDIO2_SPEAKER_MASK
                count += channelMask & 0x01;
            }

            return count;
        }

        /// <summary>
        /// Gets the subtitle streams info
        /// </summary>
        /// <param name="mediaPlayback">the playback instance</param>
        /// <returns>the SubtitleInfo array</returns>
        [SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes",
            Justification = "exception doesn't matter")]
        public static ICollectionView GetSubtitleStreams(this NMPCAdvancedMediaPlaybackClass mediaPlayback)
        {
            // Subtitle tracks follow the same shape as GetAudioStreams, using the primary
            // subpicture element selection and recording only language data.
            IList<SubtitleInfo> subtitleList = new List<SubtitleInfo>();
            int current = -1;
            try
            {
                using (AutoComPtr<INMPCRTElementSelectionProvider> provider = mediaPlayback.RequestRuntimeControlInterface<INMPCRTElementSelectionProvider>())
                using (AutoComPtr<INMPCRTElementSelection> elementSelection = new AutoComPtr<INMPCRTElementSelection>(provider.Ptr.GetElementSelection("NMPC.ElementSelection.SubpicturePrimary..{69AB40C7-FC13-488C-8121-A12FB96AE845}")))
                {
                    int count = elementSelection.Ptr.GetElementCount();
                    if (count > 0)
                    {
                        current = elementSelection.Ptr.GetCurrentElement();
                        for (int i = 0; i < count; i++)
                        {
                            using (AutoComPtr<INMPCRTElementInfo> elementInfo = new AutoComPtr<INMPCRTElementInfo>(
                                elementSelection.Ptr.GetElementInfo(i)))
                            {
                                var subtitle = new SubtitleInfo();
                                try
                                {
                                    // The language ID and the extension share one try. If the ID
                                    // lookup throws, the extension is not read either, both stay
                                    // unset, and the subtitle is still added.
                                    subtitle.LanguageId = elementInfo.Ptr.GetValue(NMPC_ELEMENTINFO_VALUE_TYPE.NMPC_ELEMENTINFO_LANGUAGE_ID) as string;
                                    subtitle.LanguageExtend = elementInfo.Ptr.GetValue(NMPC_ELEMENTINFO_VALUE_TYPE.NMPC_ELEMENTINFO_LANGUAGE_EXTENSION) as string;
                                }
                                catch(Exception exception)
                                {
                                    // The error:
                                    // SpeedyAidDivX doesn't support Chinese track
                                    // Call GetValue(NMPC_ELEMENTINFO_VALUE_TYPE.NMPC_ELEMENTINFO_LANGUAGE_ID) failed.
                                    // 0x804D0004 : Call GetValue(NMPC_ELEMENTINFO_VALUE_TYPE.NMPC_ELEMENTINFO_LANGUAGE_ID) failed.
                                    MHStackTrace.Instance.Trace(exception);
                                }
                                subtitleList.Add(subtitle);
                            }
                        }
                    }
                }
            }
            catch (Exception exception)
            {
                MHStackTrace.Instance.Trace(exception);
            }
            // current is the engine's selected subtitle index, or -1 when there are no elements or
            // the query failed before GetCurrentElement.
            return subtitleList.GetNewView(current);
        }


        /// <summary>
        /// Lists angles from the angle element selection, one AngleInfo per index, named with the
        /// engine's element description. Unlike the audio and subtitle methods, there is no
        /// per-element try. A failing description ends the loop and returns the angles collected so
        /// far, with current already set.
        /// </summary>
        [SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes",
            Justification = "exception doesn't matter")]
        public static ICollectionView GetAngles(this NMPCAdvancedMediaPlaybackClass mediaPlayback)
        {
            int current = -1;
            IList<AngleInfo> angleList = new List<AngleInfo>();
            try
            {
                using (AutoComPtr<INMPCRTElementSelectionProvider> provider = mediaPlayback.RequestRuntimeControlInterface<INMPCRTElementSelectionProvider>())
                using (AutoComPtr<INMPCRTElementSelection> elementSelection = new AutoComPtr<INMPCRTElementSelection>(provider.Ptr.GetElementSelection("NMPC.ElementSelection.Angles..{0022D56F-34AC-4ECA-B49E-DD593FA143F7}")))
                {
                    int count = elementSelection.Ptr.GetElementCount();
                    if (count > 0)
                    {
                        current = elementSelection.Ptr.GetCurrentElement();
                        for (int i = 0; i < count; i++)
                        {
                            var angle = new AngleInfo();
                            angle.AngleName = elementSelection.Ptr.GetElementDescription(i);
                            angleList.Add(angle);
                        }
                    }
                }
            }
            catch (Exception exception)
            {
                MHStackTrace.Instance.Trace(exception);
            }
            return angleList.GetNewView(current);
        }
        #endregion

        #region Save/Restore bookmark
        /// <summary>
        /// Creates a Stream which contains the serialized info about the bookmark.
        /// </summary>
        /// <param name="mediaPlayback">the playback instance</param>
        /// <returns>the Bookmark includes MediaID and Bookmark Stream</returns>
        public static Bookmark CreateBookmarksAtCurrentPosition(this NMPCAdvancedMediaPlaybackClass mediaPlayback)
        {
            // result starts empty and is filled only when a non-empty media ID is obtained.
            // Otherwise the caller gets a Bookmark with no MediaId and no stream.
            Bookmark result = new Bookmark();
            IntPtr pptStreamPtr = IntPtr.Zero;
            try
            {
                IStream btStream = null;
                // A 4096-byte block from Marshal.AllocHGlobal backs the in-memory stream. Passing
                // true to CreateStreamOnHGlobal tells the stream to free that block when the
                // stream itself is released.
                IntPtr hGlobal = Marshal.AllocHGlobal(4096);
                NativeMethods.CreateStreamOnHGlobal(hGlobal, true, out pptStreamPtr);
                if(pptStreamPtr!=IntPtr.Zero)
                {
                    // The raw interface pointer is wrapped in a runtime callable wrapper typed as
                    // IStream. The wrapper holds its own reference, which is why the raw pointer
                    // can be released in finally while btStream stays usable.
                    btStream = Marshal.GetObjectForIUnknown(pptStreamPtr) as IStream;
                }
                var mediaId = "";
                using (AutoComPtr<INMPCRTBookmark> bookmark = mediaPlayback.RequestRuntimeControlInterface<INMPCRTBookmark>())
                {
                    // Serializing leaves the stream position after the written data. The Seek back
                    // to offset 0 from the start lets a later reader, such as
                    // BookmarkUnserializeFromStream, begin at the first byte.
                    bookmark.Ptr.BookmarkSerializeToStream(btStream);
                    btStream.Seek(0, 0, IntPtr.Zero);
                    // The media ID is read after serializing, from the same bookmark interface.
                    mediaId = bookmark.Ptr.BookmarkGetMediaID();
                }
                // An empty media ID leaves result empty, so callers can test MediaId to see
                // whether a usable bookmark was produced.
                if (mediaId.Length > 0)
                {
                    result.MediaId = mediaId;
                    result.BookmarkStream = btStream;
                }
            }
            finally
            {
                // finally releases only the reference returned by CreateStreamOnHGlobal. It runs
                // on success and on exception alike, and since there is no catch, engine failures
                // propagate after this cleanup.
                if (pptStreamPtr != IntPtr.Zero)
                {
                    Marshal.Release(pptStreamPtr);
                    pptStreamPtr = IntPtr.Zero;
                }
            }
            return result;
        }

        /// <summary>
        /// Gets the Media ID associated with the current bookmark.
        /// </summary>
        /// <param name="mediaPlayback">the playback instance</param>
        /// <returns>the mediaId</returns>
        [SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes",
            Justification = "exception doesn't matter")]
        public static string BookmarkGetMediaID(this NMPCAdvancedMediaPlaybackClass mediaPlayback)
        {
            try
            {
                using (AutoComPtr<INMPCRTBookmark> bookmark = mediaPlayback.RequestRuntimeControlInterface<INMPCRTBookmark>())
                {
                    return bookmark.Ptr.BookmarkGetMediaID();
                }
            }
            catch (Exception exception)
            {
                MHStackTrace.Instance.Trace(exception);
                // "" is returned on failure, the same value that CreateBookmarksAtCurrentPosition
                // treats as "no media ID".
                return "";
            }
        }

        /// <summary>
        /// Restores the bookmark from the given stream.
        /// </summary>
        /// <param name="mediaPlayback">the playback instance</param>
        /// <param name="stream">the stream include serialized info about the bookmark</param>
        public static void BookmarkUnserializeFromStream(
            this NMPCAdvancedMediaPlaybackClass mediaPlayback, IStream stream)
        {
            // Expects a stream positioned at the start of the serialized data, as produced by
            // CreateBookmarksAtCurrentPosition. There is no catch, so a rejected stream throws to
            // the caller.
            using (AutoComPtr<INMPCRTBookmark> bookmark = mediaPlayback.RequestRuntimeControlInterface<INMPCRTBookmark>())
            {
                bookmark.Ptr.BookmarkUnserializeFromStream(stream);
            }
        }
        #endregion

        #region Volume
        /// <summary>
        /// Sets whether the audio is muted.
        /// </summary>
        /// <param name="mediaPlayback">the playback instance</param>
        /// <param name="isMute">the isMute</param>
        /// <returns>Whether setMute successfully</returns>
        [SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes",
            Justification = "exception doesn't matter")]
        public static bool SetMute(this NMPCAdvancedMediaPlaybackClass mediaPlayback, bool isMute)
        {
            try
            {
                using (AutoComPtr<INMPCSABasicAudio> basicAudio = mediaPlayback.RequestSettingsInterface<INMPCSABasicAudio>())
                {
                    // Writes only when the state differs, so muting an already muted playback
                    // changes nothing and still returns true.
                    if (basicAudio.Ptr.Mute != isMute)
                    {
                        basicAudio.Ptr.Mute = isMute;
                    }
                    return true;
                }
            }
            catch (Exception exception)
            {
                MHStackTrace.Instance.Trace(exception);
                // Any failure returns false, including an unavailable settings interface.
                return false;
            }
        }

        /// <summary>
        /// Change volume.
        /// </summary>
        /// <param name="mediaPlayback">the playback instance</param>
        /// <param name="vol">the Vol</param>
        /// <returns>Whether change volume successfully</returns>
        [SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes",
            Justification = "exception doesn't matter")]
        public static bool ChangeVolume(this NMPCAdvancedMediaPlaybackClass mediaPlayback, double vol)
        {
            try
            {
                using (AutoComPtr<INMPCSABasicAudio> basicAudio = mediaPlayback.RequestSettingsInterface<INMPCSABasicAudio>())
                {
                    // A volume is accepted only within the engine's inclusive bounds, which are
                    // read fresh on each call. With bounds 0 and 100, for example, 100 is applied,
                    // while 100.5 returns false and changes nothing. Out-of-range requests are
                    // rejected, not clamped.
                    if (vol >= basicAudio.Ptr.Volume_Min && vol <= basicAudio.Ptr.Volume_Max)
                    {
                        basicAudio.Ptr.Volume = vol;
                        return true;
                    }
                    return false;
                }
            }
            catch (Exception exception)
            {
                MHStackTrace.Instance.Trace(exception);
                return false;
            }
        }
        #endregion

    }
}
