using System;

namespace Dravodor.JalmeZo.ExternalModules.BusinessLogic.Routes
{
    /// <summary>
    /// Point field mask; All (65535) covers ExecutorExaminationDate (8192) and the bits above it up
    /// to 0xFFFF.
    /// </summary>
    [Flags]
    public enum RoutePointFields
    {
        None = 0,
        OID = 1,
        Author = 2,
        BeginDate = 4,
        FinishDate = 8,
        NextPoints = 16,
        DisplayName = 32,
        Executor = 64,
        EstimatedFinishDate = 128,
        LinkedPoints = 256,
        CategoryOID = 512,
        Active = 1024, //Параметр Active точки маршрута активен только для executors маршрутных файлов, в остальных случаях можно смело пользоваться State (бывший параметром в RouteFields)
        Route = 2048,
        LinkedDocument = 4096,
        ExecutorExaminationDate = 8192,
        All = 65535
    }
}
