/* The routes module's notification item of a document's routes container (RoutesModule.RegisterScript,
   Scripts.notify-item-routes-container.js), which no file held. No view or script calls a function of it (the container's panel
   subscribes through 157's notifyItemManager), so it holds none. */
