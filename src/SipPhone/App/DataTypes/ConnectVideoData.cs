/*
 * Holds a call's info, two native pointers, and a list of further native pointers together.
 */
using System;
using System.Collections.Generic;

namespace SipPhone.App.DataTypes
{
    public class ConnectVideoData
    {
        public AppCallInfo callInfo;
        public IntPtr vidPtr;
        public IntPtr prevPtr;
        public List<IntPtr> vidList;
    }
}
