/*
 * Splits a sequence into consecutive lists of blockSize elements and passes each to the callback;
 * returning false stops processing.
 */
using System;
using System.Collections;
using System.Collections.Generic;

namespace Dravodor.TemplateLibrary.Collections {
    public class BlockProcessing {
        public static void ProcessByBlocks<T>( int blockSize, IEnumerable<T> sourceCollection, Func<IList<T>, bool> processingAction ) {
            if ( blockSize <= 0 )
                throw new ArgumentException( String.Format( "{0}: {1}", "blockSize", blockSize ), "blockSize" );
            if ( sourceCollection == null )
                throw new ArgumentNullException( "sourceCollection" );
            if ( processingAction == null )
                throw new ArgumentNullException( "processingAction" );
            // One list is reused and cleared after each call, so a callback that keeps a block
            // must copy it.
            var block = new List<T>( blockSize );
            foreach ( var element in sourceCollection ) {
                block.Add( element );
                if ( block.Count != blockSize )
                    continue;
                if ( !processingAction( block ) )
                    return;
                block.Clear();
            }
            if ( block.Count == 0 )
                return;
            // A trailing partial block is also passed, and its result is ignored; for example, 7
            // elements with blockSize 3 give blocks of 3, 3 and 1.
            processingAction( block );
        }
    }
}
