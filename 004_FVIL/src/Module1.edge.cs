using System.Xml;
using System.Xml.Serialization;
using braderio;
using FVIL.Data;

// Members of Module1.5.cs that the edge classes call, built here while that file is out of the
// build; drop these when Module1.5.cs enters it.
internal unsafe partial class Module1
{
}
