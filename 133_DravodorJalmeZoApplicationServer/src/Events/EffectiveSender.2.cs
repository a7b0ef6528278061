namespace Dravodor.JalmeZo.ApplicationServer.Events
{
}
