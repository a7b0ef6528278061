/* The containers' notices script (ObjectContainerModule.RegisterScript), which no file held. No view calls a function of it,
   so it holds none. */
