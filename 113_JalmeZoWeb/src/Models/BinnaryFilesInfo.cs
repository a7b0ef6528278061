/*
 * Holds one named block of binary data together with its modification time.
 */
using System;

namespace JalmeZo.Web.Models
{
    class BinnaryFilesInfo
    {
        public string Name { get; set; }

        public byte[] Data { get; set; }

        public DateTime ModificationDate { get; set; }
    }
}
