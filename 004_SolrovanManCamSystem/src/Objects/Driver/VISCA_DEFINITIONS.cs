/*
 * Holds byte values for on, off, reset, up and down as public static fields that other code reads;
 * they are static fields, not constants.
 */
using System.IO.Ports;
using System.Xml.Serialization;
using System.Xml.Schema;
using Solrovan.Sys;
using Solrovan.Plugins;

namespace Solrovan.ManCamSystem.Objects.Driver
{
    public class VISCA_DEFINITIONS
    {
        public VISCA_DEFINITIONS()
        {
        }

        public static byte VISCA_ON = 2;
        public static byte VISCA_OFF = 3;
        public static byte VISCA_RESET = 0;
        public static byte VISCA_UP = 2;
        public static byte VISCA_DOWN = 3;
    }
}
