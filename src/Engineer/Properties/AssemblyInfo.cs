using System.Runtime.CompilerServices;

[assembly: InternalsVisibleTo("Engineer.Tests")]
