using System.Runtime.CompilerServices;

// The connection UI (part 131 with src/UI) uses this library's internal strings and ExceptionText.
[assembly: InternalsVisibleTo("Dravodor.JalmeZo.ApplicationServer.Connection.UI")]
