using System;

// Member of Module1.7.cs that the blob classes call, built here while that file is out of the
// build; drop this when Module1.7.cs enters it.
internal unsafe partial class Module1
{
}
