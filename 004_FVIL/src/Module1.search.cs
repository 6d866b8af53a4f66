// Module1 members of Module1.7.cs that the search and code-reading families use, copied here
// while Module1.7.cs stays out of the build; drop this file when Module1.7.cs enters it.
using System.Xml;
using System.Xml.Serialization;

internal partial class Module1
{
}
