/* The routes module's routes container manager (RoutesModule.RegisterScript, Scripts.RoutesContainerManager.js), which no file held.
   No built view or script calls a function of it ($.routesContainerManager stands only in the view copy left out of the build), so
   it holds none. */
