// The replacement of the EDI provider's exchange service (stubs/EdiExchangeService) reads and answers with this assembly's
// request/answer classes, so that its wire format is the one Request writes and reads.
[assembly: System.Runtime.CompilerServices.InternalsVisibleTo("EdiExchangeService")]
