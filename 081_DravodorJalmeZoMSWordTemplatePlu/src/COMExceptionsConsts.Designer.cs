namespace Dravodor.JalmeZo.MSWordTemplate.Plugin {
    
    
    internal class COMExceptionsConsts {
        
        public const int REGDB_E_CLASSNOTREG = -2147221164;
    }
}
