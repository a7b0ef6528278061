/* The EDMS module's texts (152, Scripts.Localization.js): no view or script of the module reads a text of its own from a script
   (its views write their texts from the module's resources), so this file holds only its comment. */
