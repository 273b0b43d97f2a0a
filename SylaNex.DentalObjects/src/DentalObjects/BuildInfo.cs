/*
 * Holds fixed build metadata as static read-only fields: a numeric build day, a descriptive text
 * recording build configuration and source revisions, and a portal-client flag.
 */
using System;

namespace SylaNex.DentalObjects
{
    public static class BuildInfo
    {
        /// <summary>
        /// The same day value is repeated inside BuildSystemString, so the two must change
        /// together. Because these are readonly fields rather than constants, other assemblies read
        /// them at run time and see a new value without being recompiled.
        /// </summary>
        public static readonly int BuildNumberDay = 8820;

        /// <summary>
        /// One free-form literal of comma-separated "key: value" entries.
        /// </summary>
        public static readonly string BuildSystemString = "welnodor GmbH, Dental CAD, Build System, Date: 2024-02-24-22:00:00, BuildDay: 8820, Type: generic-labdb-net6, Compiler: VC2022-64bit MSBuild: 17.6.3.22601 CL: 19.36.32545 CSC: 4.6.0-3.23329.3, DotNetVersion: 6.0, VSSolution: SylaNex/Kartei_V3.sln, VSConfiguration: ReleaseNET6|x64, BranchName: release3.2, Revisions: selmetec/buildscripts.git@a72b8bc7b5bf55ed669e1614e68a4a2026aa3d09 selmetec/dentalconfig.git@de1fef09b59ae0f0bd7034650867e4293c2274dc selmetec/dentalconfigcontrol.git@8f69f10cc661402772c3bae7fadc4d3a3ba2fa86 selmetec/sylanex.git@3b3acf3352cca21e143e621602895ad1dc7e052a selmetec/SylaNexStatTest.git@dfe45d56504bc832741ad4c7e3b5125d48516e54 selmetec/encryption.git@a1df8ad73be0a9f9ca3f360bba6b33f28763d57c selmetec/encryption.git@aa2763b4f3401a468bdea21c8f8a6a41810984ad selmetec/exocadlicenseclientcsharp.git@b4f05494fe8d57427c754f3e332a49c34b42a63c selmetec/exocsclientwebportal.git@987b0957e3e4f61a24f0d6d7b3038314bed133ca selmetec/opensource.dll-licenses.git@d67b3574acfc83070af1f56bb907ca83193bd828 selmetec/skins.git@7cb1eb48ab66b1645cdb41ea1ce559de469a0935 selmetec/snk.git@68095f78bf417ff470d5c0baaa78e73dce524c7e selmetec/toolselectioncontrolbinaries.git@c0132e54fd3be184251397e782bcdc1e46fccb56 selmetec/wpfftp.git@db4f7a7d87cb256c35b5aa21f54730277a4a4ff0 selmetec/WpfFTP-libcurlnet.git@8b908e0944871fbc8a79acf927df1e01517cad9d selmetec/wpftoothselectioncontrolv2.git@64a4eb2aadc2396fc057c77ce149c50ca1750561 evlelia/dentalsharehelperlib.git@f3984ea0f802a0b43d93416fa9a8aaaea7ef0da6 evlelia/packages.git@e4e38c0a516744b99740e2c32d21c56955765bc4 evlelia/themida.git@4118cbfd66881c6c83f3ea68a5f972ad9ee61aad";

        /// <summary>
        /// Declared nullable, so callers must handle true, false or null, although it starts as
        /// true.
        /// </summary>
        public static readonly bool? PortalClientMandatory = true;
    }
}
