// Stand-in for Unity's StencilMaterial: hands out a copy of the base material per stencil setting, counted by use.
using System.Collections.Generic;
using UnityEngine.Rendering;

namespace UnityEngine.UI
{
    public static class StencilMaterial
    {
        private class MatEntry
        {
            public Material baseMat;
            public Material customMat;
            public int count;
            public int stencilId;
            public StencilOp operation;
            public CompareFunction compareFunction;
            public int readMask;
            public int writeMask;
            public ColorWriteMask colorMask;
        }

        private static List<MatEntry> m_List = new List<MatEntry>();

        public static Material Add(Material baseMat, int stencilID, StencilOp operation, CompareFunction compareFunction, ColorWriteMask colorWriteMask, int readMask, int writeMask)
        {
            if ((stencilID <= 0 && colorWriteMask == ColorWriteMask.All) || baseMat == null)
            {
                return baseMat;
            }

            foreach (MatEntry entry in m_List)
            {
                if (entry.baseMat == baseMat && entry.stencilId == stencilID && entry.operation == operation && entry.compareFunction == compareFunction && entry.readMask == readMask && entry.writeMask == writeMask && entry.colorMask == colorWriteMask)
                {
                    entry.count++;
                    return entry.customMat;
                }
            }

            MatEntry newEnt = new MatEntry();
            newEnt.count = 1;
            newEnt.baseMat = baseMat;
            // Unity also writes the stencil settings and masks onto the copy's shader properties;
            // here the copy keeps the base material's settings.
            newEnt.customMat = new Material(baseMat);
            newEnt.stencilId = stencilID;
            newEnt.operation = operation;
            newEnt.compareFunction = compareFunction;
            newEnt.readMask = readMask;
            newEnt.writeMask = writeMask;
            newEnt.colorMask = colorWriteMask;
            m_List.Add(newEnt);
            return newEnt.customMat;
        }

        public static void Remove(Material customMat)
        {
            if (customMat == null)
            {
                return;
            }

            for (int i = 0; i < m_List.Count; i++)
            {
                MatEntry ent = m_List[i];
                if (ent.customMat != customMat)
                {
                    continue;
                }

                // Unity also destroys the custom material when its count reaches zero; this stub
                // only drops the entry.
                if (--ent.count == 0)
                {
                    m_List.RemoveAt(i);
                }

                return;
            }
        }
    }
}
