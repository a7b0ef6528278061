/* The mail module's split button plug-in (137, Scripts.jquery-ui-splitButtonEx.js), which no file held. No view or script calls
   it (the mail views' split buttons are bootstrap's), so it holds nothing. */
