/* The tree module's texts (030, Scripts.Localization.js): no view or script reads a text of the tree from a script (its view
   writes its texts from the module's resources), so this file holds only its comment. */
