/* The connection module's texts script (ConnectionModule.RegisterScript), which no file held. No script reads a text of it,
   so it holds none. */
