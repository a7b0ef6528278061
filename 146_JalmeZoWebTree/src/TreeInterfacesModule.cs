namespace JalmeZo.Web.Tree
{
   public class TreeInterfacesModule : JalmeZo.Web.Modules.BaseModule
   {
      public override string Title 
      {
         get
         {
            // Title and version identify this module to the base module.
            return "TreeInterfacesModule";
         }
      }
      public override System.Version Version 
      {
         get
         {
            return new System.Version(1, 0, 0, 0);
         }
      }
      public TreeInterfacesModule(){}
   }
}
