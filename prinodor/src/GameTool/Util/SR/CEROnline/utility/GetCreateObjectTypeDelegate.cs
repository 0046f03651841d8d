using System;
using System.Xml;

namespace GameTool.Util.SR.CEROnline.utility
{
    public delegate Type GetCreateObjectTypeDelegate(Type inNormalType, XmlElement inNode);
}
