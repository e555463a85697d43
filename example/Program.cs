using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using WeldeNor;
using WeldeNorHelper;
using WeldeNorHelper.Command;
using WeldeNorHelper.MCOUT;

namespace Example
{
    /// <summary>
    /// A calling plug-in's part: the job is laid out in the host stand-in (stubs/WeldeNor), as a
    /// user would have loaded it, then the library is used as a plug-in would use it.
    /// </summary>
    static class Program
    {
        static void Main()
        {
            // Two copper layers with pads on two nets, and a part layer with three parts.
            int gnd = JobSetup.AddNet("GND");
            int vcc = JobSetup.AddNet("VCC");
            HostLayer top = JobSetup.AddDataLayer(JobSetup.AddPhysicalLayer("Top", GCB_PHYSLAYER_SIDE.TOP, GCB_PHYSLAYER_TYPE.CIRCUIT), "Top copper");
            HostLayer bot = JobSetup.AddDataLayer(JobSetup.AddPhysicalLayer("Bottom", GCB_PHYSLAYER_SIDE.BOTTOM, GCB_PHYSLAYER_TYPE.CIRCUIT), "Bottom copper");
            JobSetup.AddPad(top, 1.0, 1.0, gnd);
            JobSetup.AddPad(top, 2.0, 1.0, vcc);
            JobSetup.AddPad(bot, 1.0, 2.0, gnd);
            JobSetup.AddPad(bot, 2.0, 2.0, vcc);
            HostLayer parts = JobSetup.AddDataLayer(JobSetup.AddPhysicalLayer("Top parts", GCB_PHYSLAYER_SIDE.TOP, GCB_PHYSLAYER_TYPE.COMPONENT), "Parts");
            JobSetup.AddPart(parts, "U1", 1.0, 1.0).PartNumber = "IC-555";
            JobSetup.AddPart(parts, "R1", 2.0, 1.5).PartNumber = "R-10K";
            JobSetup.AddPart(parts, "C1", 1.5, 2.0).PartNumber = "C-100N";
            foreach (HostLayer l in HostJob.Layers.Values)
            {
                l.Status = GCB_LAYER_EDIT_STATUS.EDIT;
            }

            ELayerGroup copper = new ELayerGroup(top.GroupText + "," + bot.GroupText);
            Console.WriteLine("SelectPadByNet(GND) selected {0} pads; marked pads and parts: {1}",
                copper.SelectPadByNet(new List<int> { gnd }), Gf.GCBNumMarkedPartsAndPads);

            // The command asks which layers to reverse; the user picks the two copper layers.
            HostJob.LayerPickAnswers.Enqueue(copper.Text);
            SelectedPadReverse reverse = new SelectedPadReverse();
            if (reverse.CanExecute(null))
            {
                reverse.Execute(null);
            }
            Console.WriteLine("After Reverse Pad Selection, the marked pads are on net(s): {0}",
                string.Join(", ", copper.GetSelectedPads().ConvertAll(p => p.NetName)));

            string path = Path.Combine(Path.GetTempPath(), "example.mv2f");
            StringBuilder errors = new StringBuilder();
            int blocks = new PanasertMV2F().GenerateOutput(new ELayerGroup(parts.GroupText), path, errors);
            Console.WriteLine("PanasertMV2F.GenerateOutput wrote {0} blocks to {1}{2}", blocks, path,
                errors.Length > 0 ? "; errors: " + errors.ToString().Trim() : "");
            foreach (string line in File.ReadAllLines(path))
            {
                Console.WriteLine("  " + line);
            }
        }
    }
}
