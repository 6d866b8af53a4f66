using System;
using System.Xml;
using System.Xml.Serialization;
using FVIL.Data;

// Members of Module1.6.cs / Module1.7.cs that the measure classes call, built here while those
// files are out of the build; drop these when Module1.6.cs and Module1.7.cs enter it.
internal unsafe partial class Module1
{
}
