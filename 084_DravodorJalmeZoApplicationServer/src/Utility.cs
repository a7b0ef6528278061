using System;
using System.Collections.Generic;
using System.Net;
using System.Net.NetworkInformation;
using System.Text.RegularExpressions;

namespace Dravodor.JalmeZo.ApplicationServer.Connection
{
    /// <summary>
    /// Utility methods
    /// </summary>
    public static class Utility
    {
        /// <summary>
        /// Swap the passed values
        /// </summary>
        /// <typeparam name="T">Argument type</typeparam>
        /// <param name="a">The argument to swap with b</param>
        /// <param name="b">The argument to swap with a</param>
        public static void Swap<T>(ref T a, ref T b) { T t = a; a = b; b = t; }

        /// <summary>
        /// Determines whether the specified IP address represents local computer
        /// </summary>
        /// <param name="address">The IP address to test</param>
        /// <returns>true if the specified IP address represents local computer; otherwise, false</returns>
        public static Boolean IsLocalAddress(IPAddress address)
        {
            // Only the loopback address counts as local; an address of one of this machine's own
            // interfaces returns false.
            if (address.AddressFamily == System.Net.Sockets.AddressFamily.InterNetworkV6)
                return address.Equals(IPAddress.IPv6Loopback);

            if (address.AddressFamily == System.Net.Sockets.AddressFamily.InterNetwork)
                return address.Equals(IPAddress.Loopback);

            // Address families other than IPv4 and IPv6 are never local.
            return false;
        }

        /// <summary>
        /// Determines whether the specified IP address presents in local subnet
        /// </summary>
        /// <param name="address">The IP address to test</param>
        /// <returns>true if the specified IP address presents in local subnet; otherwise, false</returns>
        public static Boolean IsAddressInLocalSubnet(IPAddress address)
        {
            // For IPv6 no interface is consulted; loopback and link-local addresses count as the
            // local subnet.
            if (address.AddressFamily == System.Net.Sockets.AddressFamily.InterNetworkV6)
                return (address.Equals(IPAddress.IPv6Loopback) || address.IsIPv6LinkLocal);
            else if (address.AddressFamily == System.Net.Sockets.AddressFamily.InterNetwork)
            {
                if (address.Equals(IPAddress.Loopback))
                    return true;

                // One mask and one network address are collected for each IPv4 address of every
                // non-loopback interface.
                List<IPAddress> lanIPMasks = new List<IPAddress>();
                List<IPAddress> lanIPNets = new List<IPAddress>();
                // initialize masks and network addresses of each network interface of this machine
                foreach (NetworkInterface netInterface in NetworkInterface.GetAllNetworkInterfaces())
                {
                    if (netInterface.NetworkInterfaceType == NetworkInterfaceType.Loopback)
                        continue;
                    foreach (UnicastIPAddressInformation addressInfo in netInterface.GetIPProperties().UnicastAddresses)
                    {
                        if (addressInfo.Address.AddressFamily != System.Net.Sockets.AddressFamily.InterNetwork || addressInfo.IPv4Mask == null)
                            continue;
                        // add mask
                        lanIPMasks.Add(addressInfo.IPv4Mask);
                        // add network address
                        IPAddress lanIPNet = new IPAddress(addressInfo.Address.Address & addressInfo.IPv4Mask.Address);
                        lanIPNets.Add(lanIPNet);
                    }
                }
                
                // any of the network interface of this machine
                // is in subnet with address and is not masked
                {
                    // Each collected mask is tried only against the network from the same interface
                    // address.
                    for (Int32 i = 0; i < lanIPMasks.Count; i++)
                    {
                        IPAddress bitwiseAnd = new IPAddress(lanIPMasks[i].Address & address.Address);
                        if (bitwiseAnd.Equals(lanIPNets[i]))
                            return true;
                    }
                }
            }
            // With no IPv4 interface that has a mask, the result is false.
            return false;
        }

        /// <summary>
        /// Replaces REGEX subgroup within a string to the new value
        /// </summary>
        /// <param name="x">The string that will be modified</param>
        /// <param name="g">REGEX subgroup</param>
        /// <param name="y">New value</param>
        /// <returns>Modified string</returns>
        public static String ReplaceRegexGroup(String x, Group g, String y)
        {
            return x.Remove(g.Index, g.Length).Insert(g.Index, y);
        }
    }
}
