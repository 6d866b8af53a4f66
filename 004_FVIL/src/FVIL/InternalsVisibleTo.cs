// The project's InternalsVisibleTo item is not emitted while GenerateAssemblyInfo is false.
[assembly: System.Runtime.CompilerServices.InternalsVisibleTo("FVIL.Tests")]
