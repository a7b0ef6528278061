/*
 * Builds MAPI conversation index bytes by calling ScCreateConversationIndex in mapi32.dll through
 * P/Invoke. BuildConversationIndex passes an optional parent index and copies the native result
 * into a managed array. It then releases the native buffer with MAPIFreeBuffer, so the two externs
 * are called in that order.
 */
using System;
using System.Runtime.InteropServices;

namespace Dravodor.JalmeZo.Messaging.Plugin
{
    public class ConversationIndexBuilder
    {
        [DllImport("mapi32.dll", EntryPoint = "ScCreateConversationIndex@16")]
        public static extern uint ScCreateConversationIndex(uint cbParent, byte[] lpbParent, ref uint lpcbConvIndex, ref System.IntPtr lppbConvIndex);

        [DllImport("mapi32.dll", EntryPoint = "MAPIFreeBuffer")]
        public static extern uint MAPIFreeBuffer(System.IntPtr pBuffer);


        public static byte[] BuildConversationIndex(byte[] originalConversationIndex)
        {
            System.UInt32 cbConvIndx = 0;
            System.IntPtr lppbBuffer =  System.IntPtr.Zero ;
            // With no parent, a length of 0 is passed, which asks MAPI for a new top-level index
            // rather than a child of an existing one.
            System.UInt32 Result = ScCreateConversationIndex(originalConversationIndex == null ? 0u : (uint)originalConversationIndex.Length, originalConversationIndex, ref cbConvIndx, ref lppbBuffer);

            byte[] newIndex = null ;

            // A nonzero result means failure; the method then returns null and never frees or
            // reads the buffer.
            if (Result == 0)
            {
                try
                {
                    newIndex = new byte[(int)cbConvIndx] ;
                    // The native bytes are copied one at a time, so a returned length of 27 gives
                    // 27 reads.
                    for (int i = 0; i < cbConvIndx; i++)
                    {
                        System.Byte newbyte = System.Runtime.InteropServices.Marshal.ReadByte(lppbBuffer, i);
                        newIndex[i] = newbyte;
                    }
                }
                finally
                {
                    // The finally block frees the native buffer even if the copy throws.
                    Result = MAPIFreeBuffer(lppbBuffer);
                }
            }

            return newIndex;
        }
    }
}
