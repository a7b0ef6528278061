/* The document card's texts (178, Scripts.Localization.js): its card reads only the object form's texts
   (ObjectFormLocalizationText, 097's), and no view or script reads one of its own, so this file holds only its comment. */
