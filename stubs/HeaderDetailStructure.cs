// Stand-in for the host's header detail structures
// (Dradevio.Consoles.DataAccessors.Datas.Orders.HeaderDetailStructure): the classes of the per-key
// master files and of their structured parts. All are DataSources holding values under their tags;
// a structured member is the first child item under its tag.
using System;
using System.Linq;
using Dradevio.Platform.Frameworks.Datas;

namespace Dradevio.Consoles.DataAccessors.Datas.Orders.HeaderDetailStructure
{
    public class BodyParts : DataSource
    {
        public Bdprt EXIantmrgn { get { return FirstDataSource<Bdprt>("00082218"); } }
    }

    public class Contrast : DataSource { }

    public class XrayExposeInfo : DataSource
    {
        public XrayExpMatrix XrayExpMatrix_1 { get { return FirstDataSource<XrayExpMatrix>("003110E7"); } }
        public XrayExpMatrix XrayExpMatrix_2 { get { return FirstDataSource<XrayExpMatrix>("003110E8"); } }
        public XrayExpMatrix XrayExpMatrix_3 { get { return FirstDataSource<XrayExpMatrix>("003110E9"); } }
        public XrayExpMatrix XrayExpMatrix_4 { get { return FirstDataSource<XrayExpMatrix>("003110EA"); } }
    }

    public class FilterMaterial : DataSource { }

    public class GridMaterial : DataSource { }

    public class opd : DataSource { }

    public class LateralityInfo : DataSource { }

    public class OrientInfo : DataSource
    {
        public Bdprt EXIviewcode { get { return FirstDataSource<Bdprt>("00540220"); } }
        public Bdprt EXIViewmodcode { get { return FirstDataSource<Bdprt>("00540222"); } }
    }

    public class Overlay : DataSource { }

    public class Bdprt : DataSource { }

    public class XrayExpMatrix : DataSource { }

    public class ReadSize : DataSource { }

    public class ReadDir : DataSource { }

    public class EXIrdpos : DataSource { }

    public class PRINTERType : DataSource { }

    public class Rotate : DataSource { }

    public class EXIgrd : DataSource { }

    public interface IIrradiationParameter { }

    public interface IBodyPartParameter { }

    public interface ICalculation { }

    public interface IIPIsgborder { }

    public interface ICalculationResult { }

    public interface IIpprmtr { }

    /// <summary>
    /// The IPP parameters. Its Param_Orginal_* parts are never null: each lives in this store under
    /// its IPP tag (a part as the first child item, the others as values) and is made on first use.
    /// </summary>
    public class Ipprmtr : DataSource, IIpprmtr
    {
        public IIPIrsParameter Param_Orginal_IPIrs { get { return Part<IPIrsParameter>("00311081"); } }
        public IIPIeParameter Param_Orginal_IPIe { get { return Part<IPIeParameter>("00311082"); } }
        public IIPIebParameter Param_Orginal_IPIeb { get { return Part<IPIebParameter>("00311083"); } }
        public IIPIfParameter Param_Orginal_IPIf { get { return Part<IPIfParameter>("00311084"); } }
        public IIPIfbParameter Param_Orginal_IPIfb { get { return Part<IPIfbParameter>("00311085"); } }
        public IIPIhParameter Param_Orginal_IPIh { get { return Part<IPIhParameter>("00311086"); } }
        public IIPIh2Parameter Param_Orginal_IPIh2 { get { return Part<IPIh2Parameter>("00311087"); } }
        public short[] Param_Orginal_IPIns1 { get { return Shorts("00311088"); } }

        public short Param_Orginal_IPInsLev
        {
            get { return Convert.ToInt16(GetValue("00311089") ?? 0); }
            set { SetValue("00311089", value); }
        }

        public short[] Param_Orginal_IPIns3 { get { return Shorts("0031108A"); } }

        private T Part<T>(string tag) where T : DataSource, new()
        {
            T part = FirstDataSource<T>(tag);
            if (part == null)
            {
                part = new T();
                AddDataSource(tag, part);
            }
            return part;
        }

        // The array is kept in the store as short[], so writing an element changes the stored value.
        private short[] Shorts(string tag)
        {
            short[] values = GetValue(tag) as short[];
            if (values == null)
            {
                Array stored = GetValue(tag) as Array;
                values = stored == null ? new short[4] : stored.Cast<object>().Select(o => Convert.ToInt16(o)).ToArray();
                SetValue(tag, values);
            }
            return values;
        }
    }

    public interface IIPIrsParameter
    {
        short IPIrslut { get; set; }
        short IPIrsdh { get; set; }
        short IPIrsdl { get; set; }
        short IPIrsrr { get; set; }
    }

    public interface IIPIeParameter
    {
        short IPIemsk { get; set; }
    }

    public interface IIPIebParameter
    {
        short IPIebh { get; set; }
        short IPIebl { get; set; }
    }

    public interface IIPIfParameter
    {
        short IPIfmsk { get; set; }
    }

    public interface IIPIfbParameter
    {
        short IPIfb1 { get; set; }
        short IPIfb2 { get; set; }
    }

    public interface IIPIhParameter
    {
        short IPIhpf { get; set; }
        short IPIhpe { get; set; }
    }

    public interface IIPIh2Parameter
    {
        short IPIhebh { get; set; }
        short IPIhebl { get; set; }
        short IPIhfb1 { get; set; }
        short IPIhfb2 { get; set; }
    }

    /// <summary>A part of Ipprmtr: its short members are values under their own names.</summary>
    public class IppParameterPart : DataSource
    {
        protected short Get(string name) { return Convert.ToInt16(GetValue(name) ?? 0); }
        protected void Set(string name, short value) { SetValue(name, value); }
    }

    public class IPIrsParameter : IppParameterPart, IIPIrsParameter
    {
        public short IPIrslut { get { return Get("IPIrslut"); } set { Set("IPIrslut", value); } }
        public short IPIrsdh { get { return Get("IPIrsdh"); } set { Set("IPIrsdh", value); } }
        public short IPIrsdl { get { return Get("IPIrsdl"); } set { Set("IPIrsdl", value); } }
        public short IPIrsrr { get { return Get("IPIrsrr"); } set { Set("IPIrsrr", value); } }
    }

    public class IPIeParameter : IppParameterPart, IIPIeParameter
    {
        public short IPIemsk { get { return Get("IPIemsk"); } set { Set("IPIemsk", value); } }
    }

    public class IPIebParameter : IppParameterPart, IIPIebParameter
    {
        public short IPIebh { get { return Get("IPIebh"); } set { Set("IPIebh", value); } }
        public short IPIebl { get { return Get("IPIebl"); } set { Set("IPIebl", value); } }
    }

    public class IPIfParameter : IppParameterPart, IIPIfParameter
    {
        public short IPIfmsk { get { return Get("IPIfmsk"); } set { Set("IPIfmsk", value); } }
    }

    public class IPIfbParameter : IppParameterPart, IIPIfbParameter
    {
        public short IPIfb1 { get { return Get("IPIfb1"); } set { Set("IPIfb1", value); } }
        public short IPIfb2 { get { return Get("IPIfb2"); } set { Set("IPIfb2", value); } }
    }

    public class IPIhParameter : IppParameterPart, IIPIhParameter
    {
        public short IPIhpf { get { return Get("IPIhpf"); } set { Set("IPIhpf", value); } }
        public short IPIhpe { get { return Get("IPIhpe"); } set { Set("IPIhpe", value); } }
    }

    public class IPIh2Parameter : IppParameterPart, IIPIh2Parameter
    {
        public short IPIhebh { get { return Get("IPIhebh"); } set { Set("IPIhebh", value); } }
        public short IPIhebl { get { return Get("IPIhebl"); } set { Set("IPIhebl", value); } }
        public short IPIhfb1 { get { return Get("IPIhfb1"); } set { Set("IPIhfb1", value); } }
        public short IPIhfb2 { get { return Get("IPIhfb2"); } set { Set("IPIhfb2", value); } }
    }
}
