/*
 * Wraps DirectShow COM work for FVIL.DS: creating objects and filters, walking device categories,
 * finding pins, reading and setting stream formats, freeing media types and opening property
 * pages. Objects are created through CreateComObject, which uses StandIn.DirectShow.CreateInstance
 * when StandIn.DirectShow.ComAvailable is false. Enumeration runs through three driver methods,
 * EnumFiltersAlgorithm, EnumPinsAlgorithm and EnumFormatAlgorithm. Each walks a COM enumerator,
 * hands every item and a shared Param object to a delegate, stops when the delegate returns true,
 * and releases what it fetched; the EnumX and FindPin entry points supply the delegate and read
 * their result back from Param. Failures are wrapped in CFviExceptionDS, and GUID text is brought
 * to braced upper case so that it compares equal and maps to a nickname.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;
using System.Drawing;
using System.Runtime.InteropServices.ComTypes;

namespace FVIL.DS
{
    public static class Function
    {
        /// <summary>
        /// Parses the CLSID text and creates the object via CreateComObject; any failure, including
        /// malformed text rejected by the Guid constructor, is rethrown as CFviExceptionDS with the
        /// CLSID text attached.
        /// </summary>
        internal static object CoCreateInstance(string clsid)
        {
            
            try
            {
                Guid guid = new Guid(clsid);
                return CreateComObject(guid);

            }
            catch (Exception ex)
            {
                throw new CFviExceptionDS(ex, "CLSID=" + clsid);
            }
        }

        internal static void ReleaseInstance(object obj)
        {
            // Only a real COM object is released; the stand-in's objects are managed.
            if (obj != null && Marshal.IsComObject(obj))
            {
                Marshal.ReleaseComObject(obj);
            }
        }
        /// <summary>
        /// Creates a COM class; where Windows COM is not available the DirectShow stand-in gives it.
        /// </summary>
        internal static object CreateComObject(Guid clsid)
        {
            if (!StandIn.DirectShow.ComAvailable) return StandIn.DirectShow.CreateInstance(clsid);
            // Type.GetTypeFromCLSID yields a type for the CLSID, and Activator.CreateInstance
            // instantiates it; errors propagate to the callers, which wrap them in
            // CFviExceptionDS.
            return Activator.CreateInstance(Type.GetTypeFromCLSID(clsid));
        }
        #region GUID_Name_Convert

        #region GUID_Compare

        /// <summary>
        /// Both strings pass through GuidNormalize, so "abc-..." and "{ABC-...}" compare equal; no
        /// parsing is done, so text differing in other ways, such as a missing hyphen, compares
        /// unequal.
        /// </summary>
        public static bool GuidCompare(string guid1, string guid2)
        {
            return GuidNormalize(guid1) == GuidNormalize(guid2);
        }
        #endregion

        #region GUID_Format
        /// <summary>
        /// Adds any missing opening or closing brace and upper-cases the text, which is the form
        /// the GetNickname cases use; for example Guid.ToString() gives
        /// "73646976-0000-0010-8000-00aa00389b71", which becomes
        /// "{73646976-0000-0010-8000-00AA00389B71}". A null argument throws at StartsWith.
        /// </summary>
        public static string GuidNormalize(string guid)
        {
            if (!guid.StartsWith("{"))
            {
                guid = "{" + guid;
            }
            if (!guid.EndsWith("}"))
            {
                guid += "}";
            }
            return guid.ToUpper();
        }

        #endregion

        #region GUID_Name_Convert
        /// <summary>
        /// Guid.ToString() gives the lowercase form without braces, which the string overload
        /// normalizes before matching.
        /// </summary>
        public static string GetNickname(Guid guid)
        {

            return GetNickname(guid.ToString());

        }

        /// <summary>
        /// Maps a major-type or subtype GUID to a short display name by an exact match on the
        /// normalized text; an unmatched GUID leaves szStr empty, so callers get "" rather than an
        /// exception.
        /// </summary>
        public static string GetNickname(string guid)
        {
            string szGuid = GuidNormalize(guid);
            string szStr = "";

            // The case labels are already braced and upper-case, so a match depends on the
            // GuidNormalize call above.
            switch (szGuid)
            {
                #region MediaType

                //MediaType
                case "{73646976-0000-0010-8000-00AA00389B71}":
                    //Video stream. Subtypes include formats such as MEDIASUBTYPE_RGB32 or MEDIASUBTYPE_MPEG2_VIDEO. 
                    szStr = "Video";
                    break;

                case "{73647561-0000-0010-8000-00AA00389B71}":
                    //Audio stream. Usually MEDIATYPE_Audio is paired with the FORMAT_WaveFormatEx format type. 
                    szStr = "Audio";
                    break;
                case "{73747874-0000-0010-8000-00AA00389B71}":
                    //Text stream. 
                    szStr = "Text";
                    break;
                case "{7364696D-0000-0010-8000-00AA00389B71}":
                    //MIDI stream. Subtypes include formats MIDI and MIDI_Bus. 
                    szStr = "Midi";
                    break;
                case "{E436EB83-524F-11CE-9F53-0020AF0BA770}":
                    //Generic stream. 
                    szStr = "Stream";
                    break;
                case "{73766169-0000-0010-8000-00AA00389B71}":
                    //An interleaved stream. The actual stream format can be determined from the subtype. 
                    szStr = "Interleaved";
                    break;
                case "{656C6966-0000-0010-8000-00AA00389B71}":
                    //File transfer. A "file stream" contains no media data; instead, the stream format is a filename that identifies the file that contains the media data. 
                    szStr = "File";
                    break;
                case "{73636D64-0000-0010-8000-00AA00389B71}":
                    //Script command. This media type is used to deliver script commands to DirectShow. 
                    szStr = "ScriptCommand";
                    break;
                case "{670AEA80-3A82-11D0-B79B-00AA003767A7}":
                    //Line 21 auxiliary data (DVD only). 
                    szStr = "AUXLine21Data";
                    break;
                case "{F72A76E1-EB0A-11D0-ACE4-0000C0CC16BA}":
                    //Vertical blanking interval data. 
                    szStr = "VBI";
                    break;
                case "{0482DEE3-7817-11CF-8A03-00AA006ECB65}":
                    //Timecodes. 
                    szStr = "Timecode";
                    break;
                case "{74726C6D-0000-0010-8000-00AA00389B71}":
                    //Line-21 Media Data Runtime. This type is used in Windows Media Format SDK. 
                    szStr = "LMRT";
                    break;
            #endregion
            #region MediaSubType
                //MediaSubType
                case "{E436EB8E-524F-11CE-9F53-0020AF0BA770}":
                    szStr = "None";
                    break;
                case "{4C504C43-0000-0010-8000-00AA00389B71}":
                    szStr = "CLPL";
                    break;
                case "{56595559-0000-0010-8000-00AA00389B71}":
                    szStr = "YUYV";
                    break;
                case "{56555949-0000-0010-8000-00AA00389B71}":
                    szStr = "IYUV";
                    break;
                case "{39555659-0000-0010-8000-00AA00389B71}":
                    szStr = "YVU9";
                    break;
                case "{31313459-0000-0010-8000-00AA00389B71}":
                    szStr = "Y411";
                    break;
                case "{50313459-0000-0010-8000-00AA00389B71}":
                    szStr = "Y41P";
                    break;
                case "{32595559-0000-0010-8000-00AA00389B71}":
                    szStr = "YUY2";
                    break;
                case "{55595659-0000-0010-8000-00AA00389B71}":
                    szStr = "YVYU";
                    break;
                case "{59565955-0000-0010-8000-00AA00389B71}":
                    szStr = "UYVY";
                    break;
                case "{31313259-0000-0010-8000-00AA00389B71}":
                    szStr = "Y211";
                    break;
                case "{524A4C43-0000-0010-8000-00AA00389B71}":
                    szStr = "CLJR";
                    break;
                case "{39304649-0000-0010-8000-00AA00389B71}":
                    szStr = "IF09";
                    break;
                case "{414C5043-0000-0010-8000-00AA00389B71}":
                    szStr = "CPLA";
                    break;
                case "{47504A4D-0000-0010-8000-00AA00389B71}":
                    szStr = "MJPG";
                    break;
                case "{4A4D5654-0000-0010-8000-00AA00389B71}":
                    szStr = "TVMJ";
                    break;
                case "{454B4157-0000-0010-8000-00AA00389B71}":
                    szStr = "WAKE";
                    break;
                case "{43434643-0000-0010-8000-00AA00389B71}":
                    szStr = "CFCC";
                    break;
                case "{47504A49-0000-0010-8000-00AA00389B71}":
                    szStr = "IJPG";
                    break;
                case "{6D756C50-0000-0010-8000-00AA00389B71}":
                    szStr = "Plum";
                    break;
                case "{44535644-0000-0010-8000-00AA00389B71}":
                    szStr = "DVSD";
                    break;
                case "{4656444D-0000-0010-8000-00AA00389B71}":
                    szStr = "MDVF";
                    break;
                case "{E436EB78-524F-11CE-9F53-0020AF0BA770}":
                    szStr = "RGB1";
                    break;
                case "{E436EB79-524F-11CE-9F53-0020AF0BA770}":
                    szStr = "RGB4";
                    break;
                case "{E436EB7A-524F-11CE-9F53-0020AF0BA770}":
                    szStr = "RGB8";
                    break;
                case "{E436EB7B-524F-11CE-9F53-0020AF0BA770}":
                    szStr = "RGB565";
                    break;
                case "{E436EB7C-524F-11CE-9F53-0020AF0BA770}":
                    szStr = "RGB555";
                    break;
                case "{E436EB7D-524F-11CE-9F53-0020AF0BA770}":
                    szStr = "RGB24";
                    break;
                case "{E436EB7E-524F-11CE-9F53-0020AF0BA770}":
                    szStr = "RGB32";
                    break;
                case "{297C55AF-E209-4CB3-B757-C76D6B9C88A8}":
                    szStr = "ARGB1555";
                    break;
                case "{6E6415E6-5C24-425F-93CD-80102B3D1CCA}":
                    szStr = "ARGB4444";
                    break;
                case "{773C9AC0-3274-11D0-B724-00AA006C1A01}":
                    szStr = "ARGB32";
                    break;
                case "{2F8BB76D-B644-4550-ACF3-D30CAA65D5C5}":
                    szStr = "A2R10G10B10";
                    break;
                case "{576F7893-BDF6-48C4-875F-AE7B81834567}":
                    szStr = "A2B10G10R10";
                    break;
                case "{56555941-0000-0010-8000-00AA00389B71}":
                    szStr = "AYUV";
                    break;
                case "{34344941-0000-0010-8000-00AA00389B71}":
                    szStr = "AI44";
                    break;
                case "{34344149-0000-0010-8000-00AA00389B71}":
                    szStr = "IA44";
                    break;
                case "{32315659-0000-0010-8000-00AA00389B71}":
                    szStr = "YV12";
                    break;
                case "{3231564E-0000-0010-8000-00AA00389B71}":
                    szStr = "NV12";
                    break;
                case "{31434D49-0000-0010-8000-00AA00389B71}":
                    szStr = "IMC1";
                    break;
                case "{32434D49-0000-0010-8000-00AA00389B71}":
                    szStr = "IMC2";
                    break;
                case "{33434D49-0000-0010-8000-00AA00389B71}":
                    szStr = "IMC3";
                    break;
                case "{34434D49-0000-0010-8000-00AA00389B71}":
                    szStr = "IMC4";
                    break;
                case "{30343353-0000-0010-8000-00AA00389B71}":
                    szStr = "S340";
                    break;
                case "{32343353-0000-0010-8000-00AA00389B71}":
                    szStr = "S342";
                    break;
                case "{30323449-0000-0010-8000-00AA00389B71}":
                    szStr = "I420";
                    break;
                case "{E436EB7F-524F-11CE-9F53-0020AF0BA770}":
                    szStr = "Overlay";
                    break;
                case "{E436EB80-524F-11CE-9F53-0020AF0BA770}":
                    szStr = "MPEGPacket";
                    break;
                case "{E436EB81-524F-11CE-9F53-0020AF0BA770}":
                    szStr = "MPEG1Payload";
                    break;
                case "{00000050-0000-0010-8000-00AA00389B71}":
                    szStr = "MPEG1AudioPayload";
                    break;
                case "{E436EB82-524F-11CE-9F53-0020AF0BA770}":
                    szStr = "MPEG1SystemStream";
                    break;
                case "{E436EB85-524F-11CE-9F53-0020AF0BA770}":
                    szStr = "MPEG1VideoCD";
                    break;
                case "{E436EB86-524F-11CE-9F53-0020AF0BA770}":
                    szStr = "MPEG1Video";
                    break;
                case "{E436EB87-524F-11CE-9F53-0020AF0BA770}":
                    szStr = "MPEG1Audio";
                    break;
                case "{E436EB88-524F-11CE-9F53-0020AF0BA770}":
                    szStr = "Avi";
                    break;
                case "{3DB80F90-9412-11D1-ADED-0000F8754B99}":
                    szStr = "Asf";
                    break;
                case "{E436EB89-524F-11CE-9F53-0020AF0BA770}":
                    szStr = "QTMovie";
                    break;
                case "{617A7072-0000-0010-8000-00AA00389B71}":
                    szStr = "Rpza";
                    break;
                case "{20636D73-0000-0010-8000-00AA00389B71}":
                    szStr = "Smc";
                    break;
                case "{20656C72-0000-0010-8000-00AA00389B71}":
                    szStr = "Rle";
                    break;
                case "{6765706A-0000-0010-8000-00AA00389B71}":
                    szStr = "Jpeg";
                    break;
                case "{E436EB8A-524F-11CE-9F53-0020AF0BA770}":
                    szStr = "PCMAudio_Obsolete";
                    break;
                case "{00000001-0000-0010-8000-00AA00389B71}":
                    szStr = "PCM";
                    break;
                case "{E436EB8B-524F-11CE-9F53-0020AF0BA770}":
                    szStr = "WAVE";
                    break;
                case "{E436EB8C-524F-11CE-9F53-0020AF0BA770}":
                    szStr = "AU";
                    break;
                case "{E436EB8D-524F-11CE-9F53-0020AF0BA770}":
                    szStr = "AIFF";
                    break;
                case "{64737664-0000-0010-8000-00AA00389B71}":
                    szStr = "dvsd2";
                    break;
                case "{64687664-0000-0010-8000-00AA00389B71}":
                    szStr = "dvhd";
                    break;
                case "{6C737664-0000-0010-8000-00AA00389B71}":
                    szStr = "dvsl";
                    break;
                case "{35327664-0000-0010-8000-00AA00389B71}":
                    szStr = "dv25";
                    break;
                case "{30357664-0000-0010-8000-00AA00389B71}":
                    szStr = "dv50";
                    break;
                case "{31687664-0000-0010-8000-00AA00389B71}":
                    szStr = "dvh1";
                    break;
                case "{6E8D4A22-310C-11D0-B79A-00AA003767A7}":
                    szStr = "Line21_BytePair";
                    break;
                case "{6E8D4A23-310C-11D0-B79A-00AA003767A7}":
                    szStr = "Line21_GOPPacket";
                    break;
                case "{6E8D4A24-310C-11D0-B79A-00AA003767A7}":
                    szStr = "Line21_VBIRawData";
                    break;
                case "{F72A76E3-EB0A-11D0-ACE4-0000C0CC16BA}":
                    szStr = "TELETEXT";
                    break;
                #endregion
            }
            return szStr;
        }
        #endregion
        #endregion

        #region CreateFilter
        /// <summary>
        /// The Guid constructor rejects malformed text; that failure, like any failure from the
        /// Guid overload, is wrapped together with the clsid text.
        /// </summary>
        internal static IBaseFilter CreateFilter(string clsid)
        {
            
            try
            {
                return CreateFilter(new Guid(clsid));
            }
            catch (Exception ex)
            {
                throw new CFviExceptionDS(ex, "clsid={0} ", clsid);
            }
        }

        internal static IBaseFilter CreateFilter(Guid clsid)
        {
            
            try
            {
               

                object obj;

                obj = CreateComObject(clsid);

                // The as-cast gives null instead of throwing when the created object lacks
                // IBaseFilter, so a CLSID that is not a filter yields null, while creation
                // failures still throw.
                return obj as IBaseFilter;
            }
            catch (Exception ex)
            {
                throw new CFviExceptionDS(ex, "clsid={0}", clsid.ToString());
            }
        }

        /// <summary>
        /// Picks a device in the category by its FriendlyName. index is the number of same-named
        /// matches to skip, the same number EnumFilters stores in Index for duplicate names, so an
        /// entry listed by EnumFilters can be recreated from its name and Index.
        /// </summary>
        internal static IBaseFilter CreateFilter(string category, string name, int index)
        {
            
            try
            {
                CREATEFILTERPARAM params_;

                params_ = new CREATEFILTERPARAM();
                params_.FilterName = name;
                params_.SkipCount = index;
                params_.filter = null;

                // params_ is a class instance, so the SkipCount decrements and the filter set
                // inside CreateFilterFunc are visible here after the call.
                CreateFilterFunc(new Guid(category), params_);
                // Stays null when no moniker matched, so an unknown name, or an index past the
                // last match, yields null rather than an exception.
                return params_.filter;
            }
            catch (Exception ex)
            {
                throw new CFviExceptionDS(ex, "category={0} name={1} index={2}", category, name, index);
            }
        }

        /// <summary>
        /// Same selection as the overload that takes the category as text, without the parsing
        /// step.
        /// </summary>
        internal static IBaseFilter CreateFilter(Guid category, string name, int index)
        {
            
            try
            {
                CREATEFILTERPARAM params_;

                params_ = new CREATEFILTERPARAM();
                params_.FilterName = name;
                params_.SkipCount = index;
                params_.filter = null;

                CreateFilterFunc(category, params_);
                return params_.filter;
            }
            catch (Exception ex)
            {
                throw new CFviExceptionDS(ex, "category={0} name={1} index={2}", category, name, index);
            }
        }

        internal static IBaseFilter CreateFilter(string category, int index)
        {
            
            try
            {
                CREATEFILTERPARAM params_;

                params_ = new CREATEFILTERPARAM();
                // An empty FilterName lets every moniker match, so index is the plain position in
                // the category's enumeration order.
                params_.FilterName = "";
                params_.SkipCount = index;
                params_.filter = null;

                CreateFilterFunc(new Guid(category), params_);
                return params_.filter;
            }
            catch (Exception ex)
            {
                throw new CFviExceptionDS(ex, " - category={0} Index={1}", category, index);
            }
        }

        internal static IBaseFilter CreateFilter(Guid category, int Index)
        {
            
            try
            {
                CREATEFILTERPARAM params_;

                params_ = new CREATEFILTERPARAM();
                params_.FilterName = "";
                params_.SkipCount = Index;
                params_.filter = null;

                CreateFilterFunc(category, params_);
                return params_.filter;
            }
            catch (Exception ex)
            {
                throw new CFviExceptionDS(ex, " - category={0} Index={1}", category, Index);
            }
        }


        /// <summary>
        /// Carries the search inputs and the result between a CreateFilter overload and the
        /// enumeration loop; the search uses up SkipCount, so an instance serves one lookup.
        /// </summary>
        private class CREATEFILTERPARAM
        {
            public string FilterName;
            public int SkipCount;
            public IBaseFilter filter;
        }

        /// <summary>
        /// Matching step shaped like DelegateEnumFilters: it returns true after binding the filter,
        /// which tells an enumeration driver to stop, and false to keep going.
        /// </summary>
        private static bool CreateFilterFunc(ref IMoniker Mon, IPropertyBag PropertyBag, object Param)
        {
            try
            {
                CREATEFILTERPARAM param;
                object var = null;

                param = (CREATEFILTERPARAM)Param;

                PropertyBag.Read("FriendlyName", ref var, 0);
                string name = (string)var;
                // An empty FilterName matches any device; otherwise the FriendlyName must match
                // exactly, including case.
                if (string.IsNullOrEmpty(param.FilterName) || name == param.FilterName)
                {
                    // SkipCount counts the matches still to pass over: with index 2, the first two
                    // matches lower it to 1 and then 0, and the third match is bound.
                    if (param.SkipCount <= 0)
                    {
                        Guid iid = typeof(IBaseFilter).GUID;
                        Mon.BindToObject(null, null, ref iid, out var);
                        if (var == null)
                        {
                            // A bind that returns no object is reported as E_NOINTERFACE.
                            throw new CFviExceptionDS(HRESULT.E_NOINTERFACE);
                        }
                        param.filter = (IBaseFilter)var;
                        return true;
                    }
                    param.SkipCount--;
                }

            }
            catch (CFviExceptionDS)
            {
                // Rethrowing as is keeps the E_NOINTERFACE exception from being wrapped a second
                // time by the general catch below.
                throw;
            }
            catch (Exception ex)
            {
                throw new CFviExceptionDS(ex);
            }
            return false;

        }
        /// <summary>
        /// Walks the monikers of one device category and binds the first one that passes the name
        /// filter once SkipCount matches have been skipped, leaving the result in param.filter. The
        /// loop ends at that bind or when Next stops returning 0.
        /// </summary>
        private static void CreateFilterFunc(Guid category, CREATEFILTERPARAM param)
        {
            
            ICreateDevEnum createDevEnum = null;
            IEnumMoniker monikerContainer = null;
            IMoniker[] monikerCollection = null;
            IntPtr fetched = IntPtr.Zero;

            try
            {
                // The created class is used through ICreateDevEnum to list the monikers registered
                // under category.
                createDevEnum = (ICreateDevEnum)CreateComObject(new Guid("{62BE5D10-60EB-11d0-BD3B-00A0C911CE86}"));

                // Get a container with all the categories
                createDevEnum.CreateClassEnumerator(ref category, out monikerContainer, 0);

                // Reset starts the enumeration from the first moniker.
                monikerContainer.Reset();
                // Four bytes receive the number of monikers Next fetched; the loop goes by Next's
                // return code and does not read this value.
                fetched = Marshal.AllocHGlobal(4);
                monikerCollection = new IMoniker[1];
                // Next fills one slot per call and returns 0 only when it fetched the requested
                // count, so the loop ends at the end of the category.
                while (monikerContainer.Next(monikerCollection.Length, monikerCollection, fetched) == 0)
                {
                    object propBag = null;

                    try
                    {
                        // Get its properies
                        Guid bagIid = typeof(IPropertyBag).GUID;
                        // The property bag exposes stored values of the device, such as
                        // FriendlyName, without creating the filter.
                        monikerCollection[0].BindToStorage(null, null, ref bagIid, out propBag);
                        object val = null;
                        ((IPropertyBag)propBag).Read("FriendlyName", ref val, 0);

                        string name = (string)val;
                        if (string.IsNullOrEmpty(param.FilterName) || name == param.FilterName)
                        {
                            // Example: with name "Cam" and index 1, the first "Cam" lowers
                            // SkipCount from 1 to 0 and the second "Cam" is bound; devices with
                            // other names leave SkipCount as it is.
                            if (param.SkipCount <= 0)
                            {
                                object var = null;
                                Guid filterIid = typeof(IBaseFilter).GUID;
                                monikerCollection[0].BindToObject(null, null, ref filterIid, out var);
                                if (var == null)
                                {
                                    throw new CFviExceptionDS(HRESULT.E_NOINTERFACE);
                                }
                                param.filter = (IBaseFilter)var;
                                // Breaking out leaves the bound moniker in slot 0, where the
                                // finally block releases it once the filter has been obtained.
                                break;
                            }
                            param.SkipCount--;
                        }
                    }
                    finally
                    {
                        // The property bag is released on every pass, whether the match succeeds,
                        // fails or throws.
                        if (propBag != null)
                        {
                            ReleaseInstance(propBag);
                        }
                    }
                }

            }
            catch (Exception ex)
            {
                // Every failure here, including E_NOINTERFACE, gets the category GUID added to its
                // message.
                throw new CFviExceptionDS(ex, " CategoryGUID={0}", category);
            }
            finally
            {
                // Cleanup runs in the reverse order of acquisition, and each step is null-checked,
                // so a failure partway, for example in CreateClassEnumerator, frees only what was
                // obtained.
                if (monikerCollection != null)
                {
                    foreach (IMoniker mon in monikerCollection)
                    {
                        if (mon != null)
                        {
                            ReleaseInstance(mon);
                        }
                    }
                }

                if (monikerContainer != null)
                {
                    ReleaseInstance(monikerContainer);
                }

                if (createDevEnum != null)
                {
                    ReleaseInstance(createDevEnum);
                }

                if (fetched != IntPtr.Zero)
                {
                    Marshal.FreeHGlobal(fetched);
                }
            }

        }
        #endregion

        #region EnumFilters
        /// <summary>
        /// The category text is parsed before the Guid overload's try block, so malformed text
        /// surfaces as the Guid constructor's FormatException rather than as CFviExceptionDS.
        /// </summary>
        internal static List<CFviFilterInfo> EnumFilters(string category)
        {
            return EnumFilters(new Guid(category));
        }
        /// <summary>
        /// Lists every device in the category in enumeration order through EnumFiltersAlgorithm and
        /// EnumFiltersFunc, then numbers duplicate FriendlyNames so that each entry can be told
        /// apart and passed back to CreateFilter(category, name, index).
        /// </summary>
        internal static List<CFviFilterInfo> EnumFilters(Guid category)
        {
            List<CFviFilterInfo> ret = new List<CFviFilterInfo>();
            try
            {
                EnumFiltersAlgorithm(category, EnumFiltersFunc, ret);

                //同名のフィルタ対策
                for (int i = 1; i < ret.Count; i++)
                {
                    int cnt = 0;
                    for (int j = 0; j < i; j++)
                    {
                        if (ret[i].Name == ret[j].Name)
                        {
                            cnt++;
                        }
                    }
                    // cnt is the number of earlier entries with the same Name: names A, B, A, A
                    // give entries 1 to 3 the values 0, 1, 2. The loop starts at 1, so entry 0 is
                    // not assigned here.
                    ret[i].Index = cnt;
                }

            }
            catch (CFviExceptionDS)
            {
                // Rethrowing as is keeps CFviExceptionDS from the driver, which already carries
                // the category, from being wrapped again.
                throw;
            }
            catch (Exception ex)
            {
                throw new CFviExceptionDS(ex);
            }

            return ret;
        }

        /// <summary>
        /// Callback for EnumFiltersAlgorithm: it gets the current moniker, its property bag and the
        /// caller's Param, and returning true stops the enumeration.
        /// </summary>
        internal delegate bool DelegateEnumFilters(ref IMoniker Mon, IPropertyBag PropertyBag, object Param);

        /// <summary>
        /// Appends one CFviFilterInfo per moniker to the List passed as Param and always returns
        /// false, so EnumFiltersAlgorithm visits the whole category.
        /// </summary>
        private static bool EnumFiltersFunc(ref IMoniker Mon, IPropertyBag PropertyBag, object Param)
        {

            try
            {
                CFviFilterInfo info = new CFviFilterInfo();
                object var = null;
                try
                {
                    // Each property read has its own try, so a device without FriendlyName or
                    // CLSID is still listed, with "" for the missing value.
                    PropertyBag.Read("FriendlyName", ref var, 0);
                    info.Name = (string)var;

                    // var is reset so the CLSID read starts from null instead of the name just
                    // read.
                    var = null;
                }
                catch (Exception)
                {
                    info.Name = "";
                }
                try
                {
                    PropertyBag.Read("CLSID", ref var, 0);

                    // The CLSID is stored as read, without normalizing it.
                    info.CLSID = (string)var;
                    var = null;
                }
                catch (Exception)
                {
                    info.CLSID = "";
                }

                List<CFviFilterInfo> list;

                list = (List<CFviFilterInfo>)Param;
                list.Add(info);
            }
            catch (Exception ex)
            {
                throw new CFviExceptionDS(ex);
            }
            return false;
        }
        #endregion

        #region EnumPins
        /// <summary>
        /// Collects the name and direction of every pin of filter, in the order IEnumPins returns
        /// them.
        /// </summary>
        internal static List<CFviPinInfo> EnumPins(IBaseFilter filter)
        {

            try
            {
                List<CFviPinInfo> ret = new List<CFviPinInfo>();

                EnumPinsAlgorithm(filter, EnumPinsFunc, ret);

                return ret;
            }
            catch (Exception ex)
            {
                throw new CFviExceptionDS(ex);
            }
        }

        /// <summary>
        /// Callback for EnumPinsAlgorithm: setting pin to null takes ownership of the pin away from
        /// the driver, and returning true ends the walk.
        /// </summary>
        internal delegate bool DelegateEnumPins(ref IPin Pin, object Param);
        /// <summary>
        /// Records each pin and returns false so that every pin is visited; it leaves pin set, so
        /// the driver releases it.
        /// </summary>
        private static bool EnumPinsFunc(ref IPin pin, object param)
        {
            try
            {
                CFviPinInfo info = new CFviPinInfo();
                PIN_INFO pinInfo = new PIN_INFO();

                // QueryPinInfo fills pFilter with a reference to the owning filter, which must be
                // released or it keeps the filter alive.
                pin.QueryPinInfo(pinInfo);
                info.Name = pinInfo.achName;
                info.Direction = pinInfo.dir;

                if (pinInfo.pFilter != null)
                {
                    ReleaseInstance(pinInfo.pFilter);
                }


                ((List<CFviPinInfo>)param).Add(info);

            }
            catch (Exception ex)
            {
                throw new CFviExceptionDS(ex);
            }

            return false;
        }
        #endregion

        #region FindPin
        /// <summary>
        /// Search input and result for FindPinFunc; the search uses up Index, so an instance serves
        /// one lookup.
        /// </summary>
        private class FINDPINPARAM
        {
            public string Name;
            public PIN_DIRECTION Direction;
            public IPin Pin;
            public int Index;
        }
        /// <summary>
        /// Returns the pin whose name equals pin_name exactly, or null; the caller owns the
        /// returned pin and must release it.
        /// </summary>
        internal static IPin FindPin(IBaseFilter filter, string pin_name)
        {
            
            try
            {
                FINDPINPARAM param;

                param = new FINDPINPARAM();
                param.Name = pin_name;
                param.Pin = null;

                EnumPinsAlgorithm(filter, FindPinFunc, param);

                return param.Pin;
            }
            catch (Exception ex)
            {
                throw new CFviExceptionDS(ex, " - {0}", pin_name);
            }
        }

        /// <summary>
        /// Returns the pin at position index, counting from zero, among the pins with the given
        /// direction in enumeration order, or null when there are fewer such pins.
        /// </summary>
        internal static IPin FindPin(IBaseFilter filter, int index, PIN_DIRECTION direction)
        {
            
            try
            {
                FINDPINPARAM param;

                param = new FINDPINPARAM();
                param.Name = "";
                param.Index = index;
                param.Pin = null;
                param.Direction = direction;

                EnumPinsAlgorithm(filter, FindPinFunc, param);

                return param.Pin;
            }
            catch (Exception ex)
            {
                throw new CFviExceptionDS(ex, " - {0}/{1}", index, direction);
            }
        }

        /// <summary>
        /// Match test for both FindPin overloads: a non-empty Name selects by name and ignores
        /// Direction, and an empty Name selects by direction and position.
        /// </summary>
        private static bool FindPinFunc(ref IPin pin, object param)
        {
            try
            {
                FINDPINPARAM parameter;
                PIN_INFO info = new PIN_INFO();

                parameter = (FINDPINPARAM)param;

                pin.QueryPinInfo(info);
                if (info.pFilter != null)
                {
                    ReleaseInstance(info.pFilter);
                }

                if ( !string.IsNullOrEmpty( parameter.Name ) ) {
					if (info.achName == parameter.Name) {
						//見つかったので取得
						parameter.Pin = pin;
						// Clearing the ref argument hands the pin over to the FINDPINPARAM result,
						// so EnumPinsAlgorithm does not release it.
						pin = null;
						return true;
					}
				}
                else if (info.dir == parameter.Direction)
                {
                    // Example: with index 1 and the output direction, the first output pin lowers
                    // Index to 0 and the second output pin is returned; input pins leave Index
                    // unchanged.
                    if (parameter.Index == 0)
                    {
                        //見つかったので取得
                        parameter.Pin = pin;
                        pin = null;
                        return true;
                    }
                    parameter.Index--;
                }
            }
            catch (Exception ex)
            {
                throw new CFviExceptionDS(ex);
            }

            return false;
        }
        #endregion

        #region GetPinName
        /// <summary>
        /// Returns the pin's name from QueryPinInfo after releasing the filter reference that call
        /// adds.
        /// </summary>
        internal static string GetPinName(IPin Pin)
        {
            try
            {
                PIN_INFO info = new PIN_INFO();

                Pin.QueryPinInfo(info);

                if (info.pFilter != null)
                {
                    ReleaseInstance(info.pFilter);
                }

                return info.achName;
            }
            catch (Exception ex)
            {
                throw new CFviExceptionDS(ex);
            }
        }
        #endregion

        #region GetVideoInfo
        /// <summary>
        /// Reads a VIDEOINFOHEADER from the grabber's connected media type. pbFormat is
        /// reinterpreted without checking formattype, so the caller must know the connection
        /// carries a video-info format block.
        /// </summary>
        internal static VIDEOINFOHEADER GetVideoInfo(ISampleGrabber grabber)
        {
            AM_MEDIA_TYPE mediaType = new AM_MEDIA_TYPE();

            grabber.GetConnectedMediaType(mediaType);
            return (VIDEOINFOHEADER)Marshal.PtrToStructure(mediaType.pbFormat, typeof(VIDEOINFOHEADER));
        }

        /// <summary>
        /// Same read from the pin's current output format, obtained through IAMStreamConfig.
        /// </summary>
        internal static VIDEOINFOHEADER GetVideoInfo(IPin pin)
        {
            AM_MEDIA_TYPE type = GetFormat(pin);

            return (VIDEOINFOHEADER)Marshal.PtrToStructure(type.pbFormat, typeof(VIDEOINFOHEADER));
        }

        /// <summary>
        /// Reads the current format first so that every field outside the format block is kept,
        /// overwrites that block in place with vinfo, then writes the whole type back; pin must
        /// expose IAMStreamConfig.
        /// </summary>
        internal static void SetVideoInfo(IPin pin, VIDEOINFOHEADER vinfo)
        {
            AM_MEDIA_TYPE type = GetFormat(pin);

            Marshal.StructureToPtr(vinfo, type.pbFormat, true);

            SetFormat(pin, type);
        }


        #endregion

        #region MediaType
        /// <summary>
        /// Lists every capability the pin's IAMStreamConfig reports, in index order; a null pin
        /// gives an empty list.
        /// </summary>
        internal static List<CFviFormatInfo> EnumFormat(IPin pin)
        {
            try
            {
                List<CFviFormatInfo> ret = new List<CFviFormatInfo>();
                EnumFormatAlgorithm(pin, EnumFormatFunc, ret);

                return ret;
            }
            catch (Exception ex)
            {
                throw new CFviExceptionDS(ex);
            }
        }

        /// <summary>
        /// Callback for EnumFormatAlgorithm: the driver deletes the media type after the call
        /// unless the delegate sets it to null, and returning true ends the walk.
        /// </summary>
        internal delegate bool DelegateEnumFormat(ref AM_MEDIA_TYPE MediaType, object Param);
        /// <summary>
        /// Copies the three GUIDs of each capability into a CFviFormatInfo and adds a frame size
        /// when the format block is a VIDEOINFOHEADER; returns false so that every capability is
        /// visited.
        /// </summary>
        private static bool EnumFormatFunc(ref AM_MEDIA_TYPE media_type, object param)
        {
            try
            {
                CFviFormatInfo info;

                info = new CFviFormatInfo();
                info.MediaType = GuidNormalize(media_type.majortype.ToString());
                info.MediaSubType = GuidNormalize(media_type.subtype.ToString());
                // The GUIDs are normalized so they work directly with GuidCompare and GetNickname.
                info.FormatType = GuidNormalize(media_type.formattype.ToString());

                // Only for this format type is pbFormat read as a VIDEOINFOHEADER; for other types
                // VideoSize keeps its default.
                if (GuidCompare(info.FormatType, "{05589F80-C356-11CE-BF01-00AA0055595A}"))
                {
                    VIDEOINFOHEADER vinfo = new VIDEOINFOHEADER();
                    vinfo = (VIDEOINFOHEADER)Marshal.PtrToStructure(media_type.pbFormat, typeof(VIDEOINFOHEADER));
                    // biWidth and biHeight are copied unchanged, so the negative height of a
                    // top-down bitmap stays negative in VideoSize.
                    info.VideoSize = new System.Drawing.Size(vinfo.bmiHeader.biWidth, vinfo.bmiHeader.biHeight);
                }

                ((List<CFviFormatInfo>)param).Add(info);
            }
            catch (Exception ex)
            {
                throw new CFviExceptionDS(ex);
            }
            return false;
        }

        #region GetCapabilities
        /// <summary>
        /// Returns the capability count from IAMStreamConfig and ignores the second output, the
        /// byte size of each capability structure; a pin without IAMStreamConfig raises
        /// E_NOINTERFACE.
        /// </summary>
        internal static int GetFormatCount(IPin pin)
        {
            
            try
            {
                IAMStreamConfig streamConfig = pin as IAMStreamConfig;

                if (streamConfig == null)
                {
                    throw new CFviExceptionDS(HRESULT.E_NOINTERFACE);
                }
                int count = 0, storesize = 0;
                streamConfig.GetNumberOfCapabilities(ref count, ref storesize);

                return count;
            }
            catch (CFviExceptionDS)
            {
                throw;
            }
            catch (Exception ex)
            {
                throw new CFviExceptionDS(ex);
            }

        }
        #endregion

        #region GetStreamCaps
        /// <summary>
        /// Fetches the capability at index as an AM_MEDIA_TYPE; valid indexes run from 0 to
        /// GetFormatCount - 1. The caller owns the returned type and its format block, which
        /// DeleteMediaType frees.
        /// </summary>
        internal static AM_MEDIA_TYPE GetFormat(IPin pin, int index)
        {

            
            AM_MEDIA_TYPE mediatype = null;
            IntPtr typePointer = IntPtr.Zero;
            try
            {
                IAMStreamConfig streamConfig = pin as IAMStreamConfig;

                if (streamConfig == null)
                {
                    throw new CFviExceptionDS(HRESULT.E_NOINTERFACE);
                }
                int count = 0, storesize = 0;
                streamConfig.GetNumberOfCapabilities(ref count, ref storesize);

                // The buffer, sized by storesize, receives the capability structure that
                // GetStreamCaps writes; its contents are not used, and it is freed in finally.
                typePointer = Marshal.AllocHGlobal(storesize);
                streamConfig.GetStreamCaps(index, out mediatype, typePointer);
            }
            catch (CFviExceptionDS)
            {
                throw;
            }
            catch (Exception ex)
            {
                throw new CFviExceptionDS(ex);
            }
            finally
            {
                if (typePointer != IntPtr.Zero)
                {
                    Marshal.FreeHGlobal(typePointer);
                }
            }
            return mediatype;

        }
        #endregion

        #region GetFormat/SetFormat
        /// <summary>
        /// Returns the pin's current output format, which the caller then owns.
        /// </summary>
        internal static AM_MEDIA_TYPE GetFormat(IPin pin)
        {
            
            try
            {
                IAMStreamConfig streamConfig = pin as IAMStreamConfig;

                if (streamConfig == null)
                {
                    throw new CFviExceptionDS(HRESULT.E_NOINTERFACE);
                }

                AM_MEDIA_TYPE media_type = null;

                streamConfig.GetFormat(out media_type);

                return media_type;
            }
            catch (Exception ex)
            {
                throw new CFviExceptionDS(ex);
            }
        }
        /// <summary>
        /// Applies format to the pin's output through IAMStreamConfig; any refusal by the pin
        /// surfaces as CFviExceptionDS.
        /// </summary>
        internal static void SetFormat(IPin pin, AM_MEDIA_TYPE format)
        {
            
            try
            {
                IAMStreamConfig streamConfig = pin as IAMStreamConfig;

                if (streamConfig == null)
                {
                    throw new CFviExceptionDS(HRESULT.E_NOINTERFACE);
                }


                streamConfig.SetFormat(format);
            }
            catch (Exception ex)
            {
                throw new CFviExceptionDS(ex);
            }
        }

        #endregion

        #region DeleteMediaType

        /// <summary>
        /// Takes a pointer to an AM_MEDIA_TYPE in CoTaskMem memory, copies it into a managed
        /// object, frees what the structure refers to, then frees the structure block itself; the
        /// pointer is invalid afterward.
        /// </summary>
        internal static void DeleteMediaType(IntPtr pointer)
        {
            
            try
            {

                AM_MEDIA_TYPE type = null;

                // The managed copy gives DeleteMediaType(ref) the pbFormat and pUnk values it
                // frees.
                type = (AM_MEDIA_TYPE)Marshal.PtrToStructure(pointer, typeof(AM_MEDIA_TYPE));

                DeleteMediaType(ref type);
                Marshal.FreeCoTaskMem(pointer);
            }
            catch (CFviExceptionDS)
            {
                throw;
            }
            catch (Exception ex)
            {
                throw new CFviExceptionDS(ex);
            }
        }

        /// <summary>
        /// Frees the format block, releases the pUnk field, then sets the caller's reference to null so
        /// the same type cannot be freed twice through it. The pbFormat free is guarded by
        /// lSampleSize.
        /// </summary>
        internal static void DeleteMediaType(ref AM_MEDIA_TYPE media_type)
        {
            
            try
            {

                //FormatType FORMAT_None は pbFormat はnullがあり得る
                if (media_type.lSampleSize != 0)
                {
                    Marshal.FreeCoTaskMem(media_type.pbFormat);
                }
                if (media_type.pUnk != IntPtr.Zero)
                {
                    Marshal.Release(media_type.pUnk);   // Unkown pointer.  Must release.
                }
                media_type = null;
            }
            catch (Exception ex)
            {
                throw new CFviExceptionDS(ex);
            }
        }
        #endregion
        #endregion

        #region OpenPropertyDialog
        /// <summary>
        /// Shows the property pages of filter in an OLE property frame owned by hwnd. It returns
        /// false, showing nothing, when filter lacks ISpecifyPropertyPages, and true once the frame
        /// has been shown.
        /// </summary>
        internal static bool OpenPropertyDialog(
            object filter,
            IntPtr hwnd,
            string caption
            )
        {

            
            CAUUID caGUID;

            caGUID = new CAUUID();

            // pElems starts at zero so the finally block frees nothing when GetPages is never
            // reached or fails before filling it.
            caGUID.pElems = IntPtr.Zero;

            try
            {

                ISpecifyPropertyPages specifyPropertyPages = filter as ISpecifyPropertyPages;

                if (specifyPropertyPages == null)
                {
                    return false;
                }

                // GetPages fills caGUID with a CoTaskMem array of page CLSIDs and their count.
                specifyPropertyPages.GetPages(out caGUID);

                // The property frame is modal, so this call returns only after the user closes it.
                Win32.OleCreatePropertyFrame(
                    hwnd,                   // Parent window
                    0,                      // x (Reserved)
                    0,                      // y (Reserved)
                    caption,     			// Caption for the dialog box
                    1,                      // Number of objects (just the filter)
                    ref filter,             // Array of object pointers. 
                    caGUID.cElems,          // Number of property pages
                    caGUID.pElems,          // Array of property page CLSIDs
                    0,                      // Locale identifier
                    0,                      // Reserved
                    IntPtr.Zero             // Reserved
                );

            }
            catch (Exception ex)
            {
                throw new CFviExceptionDS(ex);
            }
            finally
            {

                // After GetPages the caller owns the page array, so it is freed here whether or
                // not the frame opened.
                if (caGUID.pElems != IntPtr.Zero)
                {
                    Marshal.FreeCoTaskMem(caGUID.pElems);
                }
            }

            return true;
        }
        #endregion

        #region EnumFilters_Pins_Format_Algorithm
        /// <summary>
        /// Parses the category text and runs the Guid overload; malformed text throws from the Guid
        /// constructor, outside the wrapping done there.
        /// </summary>
        internal static void EnumFiltersAlgorithm(string category, DelegateEnumFilters DelegateFunc, object Param)
        {
            EnumFiltersAlgorithm(new Guid(category), DelegateFunc, Param);
        }
        /// <summary>
        /// Shared driver for filter enumeration: for each moniker in the category it binds the
        /// property bag and calls DelegateFunc with the moniker, the bag and Param, and a true
        /// result stops the loop. The bag is released after each call, so a delegate must not keep
        /// it.
        /// </summary>
        internal static void EnumFiltersAlgorithm(Guid category, DelegateEnumFilters DelegateFunc, object Param)
        {
            
            ICreateDevEnum createDevEnum = null;
            IEnumMoniker monikerContainer = null;
            IMoniker[] monikerCollection = null;
            IntPtr fetched = IntPtr.Zero;

            try
            {
                createDevEnum = (ICreateDevEnum)CreateComObject(new Guid("{62BE5D10-60EB-11d0-BD3B-00A0C911CE86}"));

                // Get a container with all the categories
                createDevEnum.CreateClassEnumerator(ref category, out monikerContainer, 0);

                monikerContainer.Reset();
                fetched = Marshal.AllocHGlobal(4);
                monikerCollection = new IMoniker[1];
                // Next returns 0 only when it fills the single slot, so the loop ends after the
                // last moniker or on any other return code.
                while (monikerContainer.Next(monikerCollection.Length, monikerCollection, fetched) == 0)
                {
                    object propBag = null;

                    try
                    {
                        // Get its properies
                        Guid bagIid = typeof(IPropertyBag).GUID;
                        monikerCollection[0].BindToStorage(null, null, ref bagIid, out propBag);

                        // The moniker is passed by ref so that a delegate can bind it, as
                        // CreateFilterFunc does.
                        bool ret = DelegateFunc(ref monikerCollection[0], (IPropertyBag)propBag, Param);
                        if (ret == true)
                        {
                            break;
                        }
                    }
                    finally
                    {
                        // The property bag is released on every pass, including one where the
                        // delegate throws.
                        if (propBag != null)
                        {
                            ReleaseInstance(propBag);
                        }
                    }
                }

            }
            catch (Exception ex)
            {
                // The category GUID is added to the message of any failure from the loop or from a
                // delegate.
                throw new CFviExceptionDS(ex, " CategoryGUID={0}", category);
            }
            finally
            {
                // Cleanup runs in reverse order and is null-checked, so a failure partway frees
                // only what was obtained.
                if (monikerCollection != null)
                {
                    foreach (IMoniker mon in monikerCollection)
                    {
                        if (mon != null)
                        {
                            ReleaseInstance(mon);
                        }
                    }
                }

                if (monikerContainer != null)
                {
                    ReleaseInstance(monikerContainer);
                }

                if (createDevEnum != null)
                {
                    ReleaseInstance(createDevEnum);
                }

                if (fetched != IntPtr.Zero)
                {
                    Marshal.FreeHGlobal(fetched);
                }
            }
        }

        /// <summary>
        /// Shared driver for pin enumeration: it fetches one pin at a time, calls DelegateFunc with
        /// the pin and Param, and releases the pin afterward unless the delegate set it to null to
        /// take ownership.
        /// </summary>
        internal static void EnumPinsAlgorithm(IBaseFilter filter, DelegateEnumPins DelegateFunc, object Param)
        {
            
            IEnumPins pins = null;
            IPin pin = null;

            try
            {
                filter.EnumPins(out pins);
                int fetched = 0;

                bool ret = false;
                // The condition uses the non-short-circuit &, so Next is still called after the
                // delegate returns true; the pin fetched then is released in the finally block.
                while (pins.Next(1, out pin, out fetched) == 0 & !ret)
                {
                    // A fetched count of zero is treated as the end even when Next reports
                    // success.
                    if (fetched == 0)
                    {
                        break;
                    }

                    ret = DelegateFunc(ref pin, Param);
                    if (pin != null)
                    {
                        ReleaseInstance(pin);
                        // Clearing pin keeps the finally block from releasing it a second time.
                        pin = null;
                    }
                }

            }
            catch (Exception ex)
            {
                throw new CFviExceptionDS(ex);
            }
            finally
            {
                if (pins != null)
                {
                    ReleaseInstance(pins);
                }

                // Releases a pin left over after an exception or after the extra fetch described
                // above.
                if (pin != null)
                {
                    ReleaseInstance(pin);
                }
            }
        }

        /// <summary>
        /// Shared driver for stream capabilities: it gets the capability count from the pin's
        /// IAMStreamConfig, fetches each capability in index order, calls DelegateFunc with it and
        /// then deletes it; a true result stops early.
        /// </summary>
        internal static void EnumFormatAlgorithm(IPin Pin, DelegateEnumFormat DelegateFunc, object Param)
        {
            
            IntPtr ptr = IntPtr.Zero;

            AM_MEDIA_TYPE type = null;



            try
            {

                if (Pin == null)
                {
                    // A null pin is treated as having no formats, so EnumFormat returns an empty
                    // list.
                    return;
                }

                IAMStreamConfig stremConfig = Pin as IAMStreamConfig;

                if (stremConfig == null)
                {
                    throw new CFviExceptionDS(HRESULT.E_NOINTERFACE);
                }

                int count = 0, size = 0;
                stremConfig.GetNumberOfCapabilities(ref count, ref size);
                // One buffer of the reported capability size is reused for every GetStreamCaps
                // call.
                ptr = Marshal.AllocHGlobal(size);


                bool ret = false;
                // With a count of 0 the loop body never runs.
                for (int index = 0; index <= count - 1; index++)
                {
                    stremConfig.GetStreamCaps(index, out type, ptr);
                    ret = DelegateFunc(ref type, Param);

                    if (type != null)
                    {
                        // DeleteMediaType sets type to null, so the finally block frees only a
                        // type left over by an exception between GetStreamCaps and this call; a
                        // delegate that sets type to null keeps the media type for itself.
                        DeleteMediaType(ref type);
                    }

                    if (ret)
                    {
                        break;
                    }
                }
            }
            catch (CFviExceptionDS)
            {
                throw;
            }
            catch (Exception ex)
            {
                throw new CFviExceptionDS(ex);
            }
            finally
            {
                if (ptr != IntPtr.Zero)
                {
                    Marshal.FreeHGlobal(ptr);
                }

                if (type != null)
                {
                    DeleteMediaType(ref type);
                }
            }
        }
        #endregion
    }
}
