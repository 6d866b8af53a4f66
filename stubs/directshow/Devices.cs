// Stands in for Windows DirectShow, its capture filters and a camera: the system device
// enumerator, which lists one camera in the video input category, with its moniker and property
// bag.
using System;
using System.Runtime.InteropServices;
using System.Runtime.InteropServices.ComTypes;

namespace FVIL.DS.StandIn
{
	internal class DeviceEnumerator : ICreateDevEnum
	{
		/// <summary>The camera for the video input category; other categories are empty (S_FALSE).</summary>
		public int CreateClassEnumerator(ref Guid pType, out IEnumMoniker ppEnumMoniker, int dwFlags)
		{
			if (pType != DirectShow.CLSID_VideoInputDeviceCategory)
			{
				ppEnumMoniker = null;
				return DirectShow.S_FALSE;
			}
			ppEnumMoniker = new MonikerEnum(new IMoniker[] { new DeviceMoniker(DirectShow.CameraName, DirectShow.CLSID_Camera) });
			return DirectShow.S_OK;
		}
	}

	internal class MonikerEnum : IEnumMoniker
	{
		readonly IMoniker[] m_Items;
		int m_Next;

		internal MonikerEnum(IMoniker[] items) { m_Items = items; }

		public int Next(int celt, IMoniker[] rgelt, IntPtr pceltFetched)
		{
			int n = 0;
			while (n < celt && m_Next < m_Items.Length) rgelt[n++] = m_Items[m_Next++];
			if (pceltFetched != IntPtr.Zero) Marshal.WriteInt32(pceltFetched, n);
			return n == celt ? DirectShow.S_OK : DirectShow.S_FALSE;
		}

		public void Reset() { m_Next = 0; }
		/// <summary>
		/// Skip is not carried out in this stub, unlike a DirectShow moniker enumerator, which
		/// moves past the given number of devices.
		/// </summary>
		public int Skip(int celt) { return DirectShow.E_NOTIMPL; }
		public void Clone(out IEnumMoniker ppenum) { throw new NotImplementedException(); }
	}

	/// <summary>A device's moniker: binds to a new filter of its class, or to its property bag.</summary>
	internal class DeviceMoniker : IMoniker
	{
		readonly string m_Name;
		readonly Guid m_Clsid;

		internal DeviceMoniker(string name, Guid clsid)
		{
			m_Name = name;
			m_Clsid = clsid;
		}

		public void BindToObject(IBindCtx pbc, IMoniker pmkToLeft, ref Guid riidResult, out object ppvResult)
		{
			// The requested interface id is ignored here: the managed filter object comes back
			// whatever riidResult asks for, unlike the real device moniker, which hands back the
			// asked-for interface.
			ppvResult = DirectShow.CreateInstance(m_Clsid);
		}

		public void BindToStorage(IBindCtx pbc, IMoniker pmkToLeft, ref Guid riid, out object ppvObj)
		{
			ppvObj = new PropertyBag(m_Name, m_Clsid);
		}

		public void CommonPrefixWith(IMoniker pmkOther, out IMoniker ppmkPrefix) { throw new NotImplementedException(); }
		public void ComposeWith(IMoniker pmkRight, bool fOnlyIfNotGeneric, out IMoniker ppmkComposite) { throw new NotImplementedException(); }
		public void Enum(bool fForward, out IEnumMoniker ppenumMoniker) { throw new NotImplementedException(); }
		public void GetClassID(out Guid pClassID) { throw new NotImplementedException(); }
		public void GetDisplayName(IBindCtx pbc, IMoniker pmkToLeft, out string ppszDisplayName) { throw new NotImplementedException(); }
		public void GetSizeMax(out long pcbSize) { throw new NotImplementedException(); }
		public void GetTimeOfLastChange(IBindCtx pbc, IMoniker pmkToLeft, out System.Runtime.InteropServices.ComTypes.FILETIME pFileTime) { throw new NotImplementedException(); }
		public void Hash(out int pdwHash) { throw new NotImplementedException(); }
		public void Inverse(out IMoniker ppmk) { throw new NotImplementedException(); }
		public int IsDirty() { return DirectShow.E_NOTIMPL; }
		public int IsEqual(IMoniker pmkOtherMoniker) { return DirectShow.E_NOTIMPL; }
		public int IsRunning(IBindCtx pbc, IMoniker pmkToLeft, IMoniker pmkNewlyRunning) { return DirectShow.E_NOTIMPL; }
		public int IsSystemMoniker(out int pdwMksys) { pdwMksys = 0; return DirectShow.E_NOTIMPL; }
		public void Load(IStream pStm) { throw new NotImplementedException(); }
		public void ParseDisplayName(IBindCtx pbc, IMoniker pmkToLeft, string pszDisplayName, out int pchEaten, out IMoniker ppmkOut) { throw new NotImplementedException(); }
		public void Reduce(IBindCtx pbc, int dwReduceHowFar, ref IMoniker ppmkToLeft, out IMoniker ppmkReduced) { throw new NotImplementedException(); }
		public void RelativePathTo(IMoniker pmkOther, out IMoniker ppmkRelPath) { throw new NotImplementedException(); }
		public void Save(IStream pStm, bool fClearDirty) { throw new NotImplementedException(); }
	}

	/// <summary>A device's FriendlyName and CLSID.</summary>
	internal class PropertyBag : IPropertyBag
	{
		readonly string m_Name;
		readonly Guid m_Clsid;

		internal PropertyBag(string name, Guid clsid)
		{
			m_Name = name;
			m_Clsid = clsid;
		}

		public int Read(string pszPropName, ref object pVar, int pErrorLog)
		{
			if (pszPropName == "FriendlyName") pVar = m_Name;
			else if (pszPropName == "CLSID") pVar = m_Clsid.ToString("B").ToUpper();
			else return DirectShow.E_INVALIDARG;
			return DirectShow.S_OK;
		}

		public int Write(string pszPropName, ref object pVar) { return DirectShow.E_NOTIMPL; }
	}
}
