/*
 * Builds the 3D model of a four-port piping fitting: a main leg, a branch leg and two run legs
 * tilted 87° each way. Each leg is a stack of hollow cylinders and cones, with optional insulation
 * shells. Create3DElements first calls Setup, which reads catalogue properties in millimetres and
 * derives every radius and length from the three center-to-end lengths, the outside diameter and
 * the wall thickness. Setup also writes display and quantity properties back, decides whether the
 * main port has a female threaded or socket-weld end, and passes the leg lengths and angles to
 * portInitializationSetup. Create3DElements then builds each leg along +Y and rotates it into
 * place, unites the pipe pieces, cuts the bores, unites the insulation, and moves everything onto
 * the center point before end preparations and center lines are added. Create_CenterLines uses the
 * ports and _mainLength that Setup prepares, so it depends on Setup having run.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Bentley.GeometryNET;
using BM = Bentley.Building.Mechanical;
using BMC = Bentley.Building.Mechanical.ComponentLibrary;
using BMCE = Bentley.Building.Mechanical.ComponentLibrary.Equipment;

namespace SYLEBEX
{
    /// <summary>
    /// Holds the dimensions that Setup derives and Create3DElements consumes. Setup assigns every
    /// public field on each call, so a value set on one of them from outside does not survive into
    /// Create3DElements.
    /// </summary>
    public class Ssst : BMC.Common.FourPortPipingComponent
    {
        /// <summary>
        /// 下部筒体外半径
        /// </summary>
        public double Rta;
        /// <summary>
        /// 支管筒体外半径
        /// </summary>
        public double Rtb;
        /// <summary>
        /// 下部连接支管外半径
        /// </summary>
        public double Rt1a;
        /// <summary>
        /// 支管连接支管外半径
        /// </summary>
        public double Rt1b;
        /// <summary>
        /// 上部筒体外半径
        /// </summary>
        public double Rt2;
        /// <summary>
        /// 中间筒体外半径
        /// </summary>
        public double Rt3;
        /// <summary>
        /// 下部带切角管与下部筒体外长
        /// </summary>
        public double H1;
        /// <summary>
        /// 上部筒体管长
        /// </summary>
        public double H2;
        /// <summary>
        /// 出口处中间筒体过渡管长(不含切角部分)
        /// </summary>
        public double H3;
        /// <summary>
        /// 上部圆锥管长
        /// </summary>
        public double H4;
        /// <summary>
        /// 下部筒体管长
        /// </summary>
        public double H5;
        /// <summary>
        /// 正下方直通段管体长度
        /// </summary>
        public double H6;
        /// <summary>
        /// 支管部分筒体管长
        /// </summary>
        public double H7;
        /// <summary>
        /// 支管上部筒体到下部筒体管长
        /// </summary>
        public double H8;
        /// <summary>
        /// 总体高度
        /// </summary>
        public double Hz;
        /// <summary>
        /// 出口直径
        /// </summary>
        public double Ha;
        /// <summary>
        /// 支管直径
        /// </summary>
        public double Hb;
        /// <summary>
        /// 标识主管端口是否为内螺纹或承插焊连接
        /// </summary>
        public bool lianjiexingshi;
        /// <summary>
        /// 管外径
        /// </summary>
        public double OD;
        /// <summary>
        /// 组件应用对象
        /// </summary>
        private BM.Components.BMApplication app;
        /// <summary>
        /// 出口端中心到端面长度
        /// </summary>
        public double LENGTH_M;
        /// <summary>
        /// 直通端中心到端面长度
        /// </summary>
        public double LENGTH_R;
        /// <summary>
        /// 支管端中心到端面长度
        /// </summary>
        public double LENGTH_B;
        /// <summary>
        /// 管壁厚
        /// </summary>
        public double tubethickness;

        /// <summary>
        /// 方法名称: Ssst(constructor)
        /// 描述 : 创建函数
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public Ssst()
        {
            // app carries out every rotate-and-move step in this class through TranslateElement;
            // _app is an inherited field that gets its own separate instance.
            app = new BM.Components.BMApplication();//初始化组件应用对象
            _app = new BM.Components.BMApplication();
        }

        /// <summary>
        /// 方法名称:Create3DElements
        /// 描述 : 根据Setup里的设置创建组件模型
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public override List<BM.Components.ElementHolder> Create3DElements()
        {
            // elements is reset here and replaced at the end by the insulation and pipe solids, so
            // nothing from an earlier call carries over.
            elements = new List<BM.Components.ElementHolder>();//创建新的列表

            // Setup must run first because every radius and length, the lianjiexingshi flag and
            // _mainLength used below are assigned there.
            Setup();//调用Setup()方法

            // Pipe pieces and insulation pieces stay in separate lists throughout, because the two
            // are united separately and cut differently, and only the insulation is tagged with
            // the Insulation graphics type.
            List<BM.Components.ElementHolder> XTT = new List<BM.Components.ElementHolder>();//组合管体
            List<BM.Components.ElementHolder> Add_all = new List<BM.Components.ElementHolder>();//组合带保温
            List<BM.Components.ElementHolder> ZJJH = new List<BM.Components.ElementHolder>();//最终组件集合
            List<BM.Components.ElementHolder> ZXZGJ = new List<BM.Components.ElementHolder>();//主管管体
            List<BM.Components.ElementHolder> ZXZGS = new List<BM.Components.ElementHolder>();//主管保温层
            // ZYZG collects the straight insulation shell of each of the four legs, already in its
            // final orientation, so that after one union a single set of cutting cylinders can
            // clear the pipe volume out of them.
            List<BM.Components.ElementHolder> ZYZG = new List<BM.Components.ElementHolder>();//需开孔的直管保温层

            // Straight bottom section of the main leg, from the origin over H5. Each hollow piece
            // in this method is an outer solid minus a concentric inner solid that is smaller by
            // tubethickness; for example, Rta 50.05 and tubethickness 5 leave a bore radius of
            // 45.05.
            var SLZGy = new BMCE.SolidCylinder(Rta, H5, 0.0);
            var SLZG1y = new BMCE.SolidCylinder(Rta - tubethickness, H5, 0.0);
            var HJ4y = SLZGy.Create3DElements();
            var HJ5y = SLZG1y.Create3DElements();
            // Only the first element of each Create3DElements result is used as an operand of the
            // subtraction.
            var STgyj = MELSANOR_ZYJC_CLR.PublicMethod.solid_subtract(HJ4y[0], HJ5y[0]);

            // Insulation is built only when insulationThickness exceeds 0.001, and every later
            // insulation step repeats this test, so with zero thickness only the pipe solid and
            // the center lines come out. The shell subtracts the pipe's outer solid rather than
            // its bore, so it sits on the pipe surface.
            if (insulationThickness > 0.001)
            {
                // The shell's outer radius is the pipe radius plus 2 × insulationThickness; for
                // example, Rta 50.05 with 30 of insulation gives 110.05.
                var BWT = new BMCE.SolidCylinder(Rta + 2 * insulationThickness, H5, 0.0);
                var BWTHJ = BWT.Create3DElements();
                var BWTGT = MELSANOR_ZYJC_CLR.PublicMethod.solid_subtract(BWTHJ[0], HJ4y[0]);
                ZYZG.Add(BWTGT);//保温层筒体
            }

            #region 筒体

            // Conical transition from radius Rta to Rt2 over H1, built along +Z at the origin. The
            // rotation of −90° about X below turns +Z into +Y, and the move by H5 seats the cone
            // on top of the straight bottom section.
            var SLZG = new BMCE.SolidCylinder(Rta, Rt2, H1, 0.0, DPoint3d.FromXYZ(0.0f, 0.0f, 0.0), DVector3d.FromXYZ(0.0f, 0.0f, 1.0));
            var SLZG1 = new BMCE.SolidCylinder(Rta - tubethickness, Rt2 - tubethickness, H1, 0.0, DPoint3d.FromXYZ(0.0f, 0.0f, 0.0), DVector3d.FromXYZ(0.0f, 0.0f, 1.0));
            var HJ = SLZG.Create3DElements();
            var HJ1 = SLZG1.Create3DElements();
            var STGJ = MELSANOR_ZYJC_CLR.PublicMethod.solid_subtract(HJ[0], HJ1[0]);

            var LSTGJ1 = app.TranslateElement(new List<BM.Components.ElementHolder> { STGJ }, DMatrix3d.Rotation(DVector3d.FromXYZ(1.0f, 0.0f, 0.0f), Angle.FromDegrees(-90.0f)), DPoint3d.FromXYZ(0.0f, H5, 0.0f));

            if (insulationThickness > 0.001)
            {
                // The insulation cone is offset by 2 × insulationThickness at both ends and gets
                // the same rotation and move, so it stays coaxial with the pipe cone.
                var BWT = new BMCE.SolidCylinder(Rta + 2 * insulationThickness, Rt2 + 2 * insulationThickness, H1, 0.0, DPoint3d.FromXYZ(0.0f, 0.0f, 0.0), DVector3d.FromXYZ(0.0f, 0.0f, 1.0));
                var BWTHJ = BWT.Create3DElements();
                var BWTGT = MELSANOR_ZYJC_CLR.PublicMethod.solid_subtract(BWTHJ[0], HJ[0]);
                var BWTLST = app.TranslateElement(new List<BM.Components.ElementHolder> { BWTGT }, DMatrix3d.Rotation(DVector3d.FromXYZ(1.0f, 0.0f, 0.0f), Angle.FromDegrees(-90.0f)), DPoint3d.FromXYZ(0.0f, H5, 0.0f));
                ZXZGS.AddRange(BWTLST);
                ZXZGS.AddRange(BWTLST);//保温层中间筒体
            }
            #endregion

            #region 直线筒体
            //中间筒体
            var ZXZG = new BMCE.SolidCylinder(Rt2, Rt2, H2, 0.0, DPoint3d.FromXYZ(0.0f, H1 + H5, 0.0f));
            // Straight body of radius Rt2 over H2, starting at y = H1 + H5 where the cone ends.
            // Each later section starts at the sum of the lengths below it.
            var ZXZG1 = new BMCE.SolidCylinder(Rt2 - tubethickness, Rt2 - tubethickness, H2, 0.0, DPoint3d.FromXYZ(0.0f, H1 + H5, 0.0f));
            var HJ2 = ZXZG.Create3DElements();
            var HJ3 = ZXZG1.Create3DElements();
            var ZXZGT = MELSANOR_ZYJC_CLR.PublicMethod.solid_subtract(HJ2[0], HJ3[0]);//构建中间直线筒体
            // The body's insulation is cut from the pipe's outer solid HJ2, so its inner radius is
            // Rt2 and its outer radius is Rt2 + 2 × insulationThickness.
            if (insulationThickness > 0.001)
            {
                var BWZXZG = new BMCE.SolidCylinder(Rt2 + 2 * insulationThickness, Rt2 + 2 * insulationThickness, H2, 0.0, DPoint3d.FromXYZ(0.0f, H1 + H5, 0.0f));
                var BW2HJ = BWZXZG.Create3DElements();
                var BW2GT = MELSANOR_ZYJC_CLR.PublicMethod.solid_subtract(BW2HJ[0], HJ2[0]);//构建保温中间直线筒体
                ZXZGS.Add(BW2GT);
            }

            //底部统
            var DBZG = new BMCE.SolidCylinder(Rt1a, Rt1a, H3, 0.0, DPoint3d.FromXYZ(0.0f, H1 + H2 + H5, 0.0f));
            // Outlet collar of radius Rt1a over H3. Its bore is cut 8 wider than tubethickness, so
            // the collar wall is tubethickness + 8 thick; for example, Rt1a 62.15 with
            // tubethickness 5 leaves a bore of 49.15.
            var DBZG1 = new BMCE.SolidCylinder(Rt1a - (tubethickness + 8), Rt1a - (tubethickness + 8), H3, 0.0, DPoint3d.FromXYZ(0.0f, H1 + H2 + H5, 0.0f));
            var HJ6 = DBZG.Create3DElements();
            var HJ7 = DBZG1.Create3DElements();
            var DBZGT = MELSANOR_ZYJC_CLR.PublicMethod.solid_subtract(HJ6[0], HJ7[0]);//构建下部管筒体

            if (insulationThickness > 0.001)
            {
                var BW3DBZG = new BMCE.SolidCylinder(Rt1a + 2 * insulationThickness, Rt1a + 2 * insulationThickness, H3, 0.0, DPoint3d.FromXYZ(0.0f, H1 + H2 + H5, 0.0f));
                var BW3HJ = BW3DBZG.Create3DElements();
                var BWXBZGT = MELSANOR_ZYJC_CLR.PublicMethod.solid_subtract(BW3HJ[0], HJ6[0]);//保温的下部管筒体
                // With a female threaded or socket-weld main end the collar and top section are
                // not modelled, so their insulation is left out too and an OD-based ring is used
                // instead.
                if (!lianjiexingshi)
                {
                    ZXZGS.Add(BWXBZGT);
                }
            }

            //顶部统
            var DBZG2 = new BMCE.SolidCylinder(Rt2, Rt2, H4, 0.0, DPoint3d.FromXYZ(0.0f, H1 + H2 + H3 + H5, 0.0f));
            // Top straight section of radius Rt2 over H4, starting at y = H1 + H2 + H3 + H5; it is
            // the last piece of the main leg.
            var DBZG3 = new BMCE.SolidCylinder(Rt2 - tubethickness, Rt2 - tubethickness, H4, 0.0, DPoint3d.FromXYZ(0.0f, H1 + H2 + H3 + H5, 0.0f));
            var HJ8 = DBZG2.Create3DElements();
            var HJ9 = DBZG3.Create3DElements();
            var DBZGT1 = MELSANOR_ZYJC_CLR.PublicMethod.solid_subtract(HJ8[0], HJ9[0]);
            if (insulationThickness > 0.001)
            {
                //筒体
                var BW3DBZG1 = new BMCE.SolidCylinder(OD + 2 * insulationThickness * 2, OD + 2 * insulationThickness * 2, H4 + H3, 0.0, DPoint3d.FromXYZ(0.0f, H1 + H2 + H5, 0.0f));
                // Ring spanning collar and top together (length H3 + H4) from y = H1 + H2 + H5,
                // sized from OD rather than from the pipe radii. The outer solid grows by 4 ×
                // insulationThickness and the inner one by 2 ×, so the ring is 2 ×
                // insulationThickness thick around a core of radius OD + 2 × insulationThickness.
                var BW3DBZG11 = new BMCE.SolidCylinder(OD + insulationThickness * 2, OD + insulationThickness * 2, H4 + H3, 0.0, DPoint3d.FromXYZ(0.0f, H1 + H2 + H5, 0.0f));
                var BW3HJ1 = BW3DBZG1.Create3DElements();
                var BW3HJ1A = BW3DBZG11.Create3DElements();
                var BW3BWQGT = MELSANOR_ZYJC_CLR.PublicMethod.solid_subtract(BW3HJ1[0], BW3HJ1A[0]);

                //直线筒体
                var BW3DBZG2 = new BMCE.SolidCylinder(Rt2 + 2 * insulationThickness, Rt2 + 2 * insulationThickness, H4, 0.0, DPoint3d.FromXYZ(0.0f, H1 + H2 + H3 + H5, 0.0f));
                var BW3HJ2 = BW3DBZG2.Create3DElements();
                var BW3BWQGT1 = MELSANOR_ZYJC_CLR.PublicMethod.solid_subtract(BW3HJ2[0], HJ8[0]);//构建保温墙圈体
                // Only one of the two rings is kept. The OD-based ring goes straight into Add_all
                // when the main end is female; otherwise the ring hugging the top section goes
                // into ZXZGS.
                if (lianjiexingshi)
                {
                    Add_all.Add(BW3BWQGT);//保温层连接端外圈
                }
                else
                {
                    ZXZGS.Add(BW3BWQGT1);//保温墙圈
                }
            }
            #endregion

            #region 主管组件模型
            // The main leg's pipe pieces: cone, straight body and bottom section always; collar
            // and top only when the main end is not female.
            ZXZGJ.AddRange(LSTGJ1);
            ZXZGJ.Add(ZXZGT);
            if (!lianjiexingshi)
            {
                ZXZGJ.Add(DBZGT);
                ZXZGJ.Add(DBZGT1);
            }
            ZXZGJ.Add(STgyj);//主管

            #endregion

            #region 直通管体
            var LSTG = new List<BM.Components.ElementHolder>();
            var LSTG1 = new List<BM.Components.ElementHolder>();
            // This run leg is built along +Y like the main leg. Further down the whole group is
            // rotated 87° about −X, so every piece here is laid out unrotated first.
            var LSTGy = new BMCE.SolidCylinder(Rtb, H6, 0.0);
            // Straight section of the run leg from the origin over H6, radius Rtb. Rtb is 0.91 ×
            // Rt3, which is also the start radius of the cone that follows.
            var LSTGy1 = new BMCE.SolidCylinder(Rtb - tubethickness, H6, 0.0);
            var LSTGHJ4 = LSTGy.Create3DElements();
            var LSTGHJ5 = LSTGy1.Create3DElements();
            // This pipe piece stays unrotated here and receives the 87° turn together with the
            // rest of LSTG.
            var STgyj1 = MELSANOR_ZYJC_CLR.PublicMethod.solid_subtract(LSTGHJ4[0], LSTGHJ5[0]);

            if (insulationThickness > 0.001)
            {
                var BWT1 = new BMCE.SolidCylinder(Rtb + 2 * insulationThickness, H6, 0.0);
                var BWTHJ1 = BWT1.Create3DElements();
                var BWTGT1 = MELSANOR_ZYJC_CLR.PublicMethod.solid_subtract(BWTHJ1[0], LSTGHJ4[0]);
                // This straight insulation shell gets the same 87° rotation immediately because it
                // goes into ZYZG. ZYZG is united and cut before the group rotation further down
                // applies.
                var BWTLST1 = app.TranslateElement(new List<BM.Components.ElementHolder> { BWTGT1 }, DMatrix3d.Rotation(DVector3d.FromXYZ(-1, 0, 0), Angle.FromDegrees(87)), DPoint3d.FromXYZ(0.0f, 0.0f, 0.0));
                ZYZG.AddRange(BWTLST1);//保温层筒体
            }

            #endregion

            #region 中间主管
            // Cone from Rtb to Rt3 over H1, seated at y = H6 after the same −90° turn used on the
            // main leg. The rest of the run leg mirrors the main leg, with Rt3, Rt1b and H6 in
            // place of Rt2, Rt1a and H5.
            var SLZG2 = new BMCE.SolidCylinder(Rtb, Rt3, H1, 0.0, DPoint3d.FromXYZ(0.0f, 0.0f, 0.0), DVector3d.FromXYZ(0.0f, 0.0f, 1.0));
            var SLZG1b = new BMCE.SolidCylinder(Rtb - tubethickness, Rt3 - tubethickness, H1, 0.0, DPoint3d.FromXYZ(0.0f, 0.0f, 0.0), DVector3d.FromXYZ(0.0f, 0.0f, 1.0));
            var HJ2b = SLZG2.Create3DElements();
            var HJ3b = SLZG1b.Create3DElements();
            var STGJ2b = MELSANOR_ZYJC_CLR.PublicMethod.solid_subtract(HJ2b[0], HJ3b[0]);
            var LSTGJ2b = app.TranslateElement(new List<BM.Components.ElementHolder> { STGJ2b }, DMatrix3d.Rotation(DVector3d.FromXYZ(75, 0, 0), Angle.FromDegrees(-90.0f)), DPoint3d.FromXYZ(0.0f, H6, 0.0f));

            if (insulationThickness > 0.001)
            {
                var BWT = new BMCE.SolidCylinder(Rtb + 2 * insulationThickness, Rt3 + 2 * insulationThickness, H1, 0.0, DPoint3d.FromXYZ(0.0f, 0.0f, 0.0), DVector3d.FromXYZ(0.0f, 0.0f, 1.0));
                var BWTHJ = BWT.Create3DElements();
                var BWTGT = MELSANOR_ZYJC_CLR.PublicMethod.solid_subtract(BWTHJ[0], HJ2b[0]);
                var BWTLST = app.TranslateElement(new List<BM.Components.ElementHolder> { BWTGT }, DMatrix3d.Rotation(DVector3d.FromXYZ(75, 0, 0), Angle.FromDegrees(-90.0f)), DPoint3d.FromXYZ(0.0f, H6, 0.0f));
                LSTG1.AddRange(BWTLST);//保温层中间筒体
            }
            #endregion

            #region 主管筒体
            // Run-leg body of radius Rt3 from y = H1 + H6, so it starts where the run cone ends.
            var ZGZG = new BMCE.SolidCylinder(Rt3, Rt3, H2, 0.0, DPoint3d.FromXYZ(0.0f, H1 + H6, 0.0f));
            var ZGZG1 = new BMCE.SolidCylinder(Rt3 - tubethickness, Rt3 - tubethickness, H2, 0.0, DPoint3d.FromXYZ(0.0f, H1 + H6, 0.0f));
            var HJ4 = ZGZG.Create3DElements();
            var HJ5 = ZGZG1.Create3DElements();
            var STGJ123 = MELSANOR_ZYJC_CLR.PublicMethod.solid_subtract(HJ4[0], HJ5[0]);

            if (insulationThickness > 0.001)
            {
                var BW2DBZG = new BMCE.SolidCylinder(Rt3 + 2 * insulationThickness, Rt3 + 2 * insulationThickness, H2, 0.0, DPoint3d.FromXYZ(0.0f, H1 + H6, 0.0f));
                var BW2HJ = BW2DBZG.Create3DElements();
                var BW2GT = MELSANOR_ZYJC_CLR.PublicMethod.solid_subtract(BW2HJ[0], HJ4[0]);
                LSTG1.Add(BW2GT);
            }
            #endregion

            #region 支管体
            var SLZG3 = new BMCE.SolidCylinder(Rt1b, Rt1b, H3, 0.0, DPoint3d.FromXYZ(0.0f, H1 + H2 + H6, 0.0f));
            // Run-leg collar of radius Rt1b, again with a bore 8 wider than tubethickness.
            var SLZG1c = new BMCE.SolidCylinder(Rt1b - (tubethickness + 8), Rt1b - (tubethickness + 8), H3, 0.0, DPoint3d.FromXYZ(0.0f, H1 + H2 + H6, 0.0f));
            var HJ2c = SLZG3.Create3DElements();
            var HJ3c = SLZG1c.Create3DElements();
            var STGJ2c = MELSANOR_ZYJC_CLR.PublicMethod.solid_subtract(HJ2c[0], HJ3c[0]);

            if (insulationThickness > 0.001)
            {
                var BWT = new BMCE.SolidCylinder(Rt1b + 2 * insulationThickness, Rt1b + 2 * insulationThickness, H3, 0.0, DPoint3d.FromXYZ(0.0f, H1 + H2 + H6, 0.0f));
                var BWTHJ = BWT.Create3DElements();
                var BWTGT = MELSANOR_ZYJC_CLR.PublicMethod.solid_subtract(BWTHJ[0], HJ2c[0]);
                if (!lianjiexingshi)
                {
                    LSTG1.Add(BWTGT);//保温层直线组件模型
                }
            }
            #endregion

            #region 顶部直线形统
            // Run-leg top of radius Rt3 from y = H1 + H2 + H3 + H6.
            var SLZG2z = new BMCE.SolidCylinder(Rt3, Rt3, H4, 0.0, DPoint3d.FromXYZ(0.0f, H1 + H2 + H3 + H6, 0.0f));
            var SLZG1bz = new BMCE.SolidCylinder(Rt3 - tubethickness, Rt3 - tubethickness, H4, 0.0, DPoint3d.FromXYZ(0.0f, H1 + H2 + H3 + H6, 0.0f));
            var HJ2bz = SLZG2z.Create3DElements();
            var HJ3bz = SLZG1bz.Create3DElements();
            var STGJ2bz = MELSANOR_ZYJC_CLR.PublicMethod.solid_subtract(HJ2bz[0], HJ3bz[0]);

            if (insulationThickness > 0.001)
            {
                // The same two candidate rings as on the main leg. Here the inner solid is OD + 2
                // × insulationThickness, the same value as the main leg's OD + insulationThickness
                // × 2.
                var BWSLXT = new BMCE.SolidCylinder(OD + 2 * insulationThickness * 2, OD + 2 * insulationThickness * 2, H4 + H3, 0.0, DPoint3d.FromXYZ(0.0f, H1 + H2 + H6, 0.0f));
                var BWSLXT1 = new BMCE.SolidCylinder(OD + 2 * insulationThickness, OD + 2 * insulationThickness, H4 + H3, 0.0, DPoint3d.FromXYZ(0.0f, H1 + H2 + H6, 0.0f));
                var BW3HJ1z = BWSLXT.Create3DElements();
                var BW3HJ2z = BWSLXT1.Create3DElements();
                var BW3BWQGT1z = MELSANOR_ZYJC_CLR.PublicMethod.solid_subtract(BW3HJ1z[0], BW3HJ2z[0]);//构建保温墙圈体

                var BW1DBZG2z = new BMCE.SolidCylinder(Rt3 + 2 * insulationThickness, Rt3 + 2 * insulationThickness, H4, 0.0, DPoint3d.FromXYZ(0.0f, H1 + H2 + H3 + H6, 0.0f));
                var BW1HJ2z = BW1DBZG2z.Create3DElements();
                var BW1BWQGT1z = MELSANOR_ZYJC_CLR.PublicMethod.solid_subtract(BW1HJ2z[0], HJ2bz[0]);//构建保温墙圈
                // LSTG1 receives exactly one ring per build, chosen by the main port's end type,
                // because the run leg's collar and top are dropped under the same condition.
                if (lianjiexingshi)
                {
                    LSTG1.Add(BW3BWQGT1z);//保温墙圈体
                }
                else
                {
                    LSTG1.Add(BW1BWQGT1z);//保温层顶部直线形统
                }
            }

            #endregion

            // LSTG always gets the straight section, the cone and the body; the collar and top are
            // added only for a non-female main end.
            LSTG.Add(STgyj1);//添加直通筒体
            LSTG.AddRange(LSTGJ2b);//添加中间主管第一段
            LSTG.Add(STGJ123);//添加主管第二段
            if (!lianjiexingshi)
            {
                LSTG.Add(STGJ2c);//添加下部支管
                LSTG.Add(STGJ2bz);//添加顶部直线形统体
            }
            // The whole run leg, pipe and insulation lists alike, is turned 87° about −X with no
            // offset, so it pivots at the origin where all four legs meet. Only the straight
            // insulation shell was rotated earlier, because it went into ZYZG instead of LSTG1.
            LSTG = app.TranslateElement(LSTG, DMatrix3d.Rotation(DVector3d.FromXYZ(-1, 0, 0), Angle.FromDegrees(87)), DPoint3d.FromXYZ(0.0f, 0.0f, 0.0));
            LSTG1 = app.TranslateElement(LSTG1, DMatrix3d.Rotation(DVector3d.FromXYZ(-1, 0, 0), Angle.FromDegrees(87)), DPoint3d.FromXYZ(0.0f, 0.0f, 0.0));

            #region 反向直通管体
            // The reverse run leg repeats the run leg piece for piece. Only its final rotation
            // differs: 87° about +X instead of −X, which tilts it the opposite way.
            var FXTG = new List<BM.Components.ElementHolder>();
            var FXTG1 = new List<BM.Components.ElementHolder>();
            var FXTGy = new BMCE.SolidCylinder(Rtb, H6, 0.0);
            var FXTGy1 = new BMCE.SolidCylinder(Rtb - tubethickness, H6, 0.0);
            var FXTGHJ4 = FXTGy.Create3DElements();
            var FXTGHJ5 = FXTGy1.Create3DElements();
            var STgyjfx = MELSANOR_ZYJC_CLR.PublicMethod.solid_subtract(FXTGHJ4[0], FXTGHJ5[0]);

            if (insulationThickness > 0.001)
            {
                var BWT1fx = new BMCE.SolidCylinder(Rtb + 2 * insulationThickness, H6, 0.0);
                var BWTHJ1fx = BWT1fx.Create3DElements();
                var BWTGT1fx = MELSANOR_ZYJC_CLR.PublicMethod.solid_subtract(BWTHJ1fx[0], FXTGHJ4[0]);
                // This straight shell gets the +X rotation now, matching the group rotation
                // applied to FXTG and FXTG1 further down.
                var BWTLST1fx = app.TranslateElement(new List<BM.Components.ElementHolder> { BWTGT1fx }, DMatrix3d.Rotation(DVector3d.FromXYZ(1, 0, 0), Angle.FromDegrees(87)), DPoint3d.FromXYZ(0.0f, 0.0f, 0.0));
                ZYZG.AddRange(BWTLST1fx);//保温层筒体
            }

            var SLZGfx = new BMCE.SolidCylinder(Rtb, Rt3, H1, 0.0, DPoint3d.FromXYZ(0.0f, 0.0f, 0.0), DVector3d.FromXYZ(0.0f, 0.0f, 1.0));
            var SLZG1fx = new BMCE.SolidCylinder(Rtb - tubethickness, Rt3 - tubethickness, H1, 0.0, DPoint3d.FromXYZ(0.0f, 0.0f, 0.0), DVector3d.FromXYZ(0.0f, 0.0f, 1.0));
            var HJfx = SLZGfx.Create3DElements();
            var HJ1fx = SLZG1fx.Create3DElements();
            var STGJfx = MELSANOR_ZYJC_CLR.PublicMethod.solid_subtract(HJfx[0], HJ1fx[0]);
            // Same −90° turn and H6 offset as the run leg's cone.
            var LSTGJfx = app.TranslateElement(new List<BM.Components.ElementHolder> { STGJfx }, DMatrix3d.Rotation(DVector3d.FromXYZ(75, 0, 0), Angle.FromDegrees(-90.0f)), DPoint3d.FromXYZ(0.0f, H6, 0.0f));

            if (insulationThickness > 0.001)
            {
                var BWT = new BMCE.SolidCylinder(Rtb + 2 * insulationThickness, Rt3 + 2 * insulationThickness, H1, 0.0, DPoint3d.FromXYZ(0.0f, 0.0f, 0.0), DVector3d.FromXYZ(0.0f, 0.0f, 1.0));
                var BWTHJ = BWT.Create3DElements();
                var BWTGT = MELSANOR_ZYJC_CLR.PublicMethod.solid_subtract(BWTHJ[0], HJfx[0]);
                var BWTLST = app.TranslateElement(new List<BM.Components.ElementHolder> { BWTGT }, DMatrix3d.Rotation(DVector3d.FromXYZ(75, 0, 0), Angle.FromDegrees(-90.0f)), DPoint3d.FromXYZ(0.0f, H6, 0.0f));
                FXTG1.AddRange(BWTLST);//保温层中间筒体
            }

            var ZGZGfx = new BMCE.SolidCylinder(Rt3, Rt3, H2, 0.0, DPoint3d.FromXYZ(0.0f, H1 + H6, 0.0f));
            var ZGZG1fx = new BMCE.SolidCylinder(Rt3 - tubethickness, Rt3 - tubethickness, H2, 0.0, DPoint3d.FromXYZ(0.0f, H1 + H6, 0.0f));
            var HJ4fx = ZGZGfx.Create3DElements();
            var HJ5fx = ZGZG1fx.Create3DElements();
            var STGJ123fx = MELSANOR_ZYJC_CLR.PublicMethod.solid_subtract(HJ4fx[0], HJ5fx[0]);

            if (insulationThickness > 0.001)
            {
                var BW2DBZG = new BMCE.SolidCylinder(Rt3 + 2 * insulationThickness, Rt3 + 2 * insulationThickness, H2, 0.0, DPoint3d.FromXYZ(0.0f, H1 + H6, 0.0f));
                var BW2HJ = BW2DBZG.Create3DElements();
                var BW2GT = MELSANOR_ZYJC_CLR.PublicMethod.solid_subtract(BW2HJ[0], HJ4fx[0]);
                FXTG1.Add(BW2GT);
            }

            // The reverse-run collar, body and top use the same radii and start heights as the run
            // leg.
            var SLZG3fx = new BMCE.SolidCylinder(Rt1b, Rt1b, H3, 0.0, DPoint3d.FromXYZ(0.0f, H1 + H2 + H6, 0.0f));
            var SLZG1cfx = new BMCE.SolidCylinder(Rt1b - (tubethickness + 8), Rt1b - (tubethickness + 8), H3, 0.0, DPoint3d.FromXYZ(0.0f, H1 + H2 + H6, 0.0f));
            var HJ2cfx = SLZG3fx.Create3DElements();
            var HJ3cfx = SLZG1cfx.Create3DElements();
            var STGJ2cfx = MELSANOR_ZYJC_CLR.PublicMethod.solid_subtract(HJ2cfx[0], HJ3cfx[0]);

            if (insulationThickness > 0.001)
            {
                var BWT = new BMCE.SolidCylinder(Rt1b + 2 * insulationThickness, Rt1b + 2 * insulationThickness, H3, 0.0, DPoint3d.FromXYZ(0.0f, H1 + H2 + H6, 0.0f));
                var BWTHJ = BWT.Create3DElements();
                var BWTGT = MELSANOR_ZYJC_CLR.PublicMethod.solid_subtract(BWTHJ[0], HJ2cfx[0]);
                if (!lianjiexingshi)
                {
                    FXTG1.Add(BWTGT);//保温层直线组件模型
                }
            }

            var SLZG2zfx = new BMCE.SolidCylinder(Rt3, Rt3, H4, 0.0, DPoint3d.FromXYZ(0.0f, H1 + H2 + H3 + H6, 0.0f));
            var SLZG1bzfx = new BMCE.SolidCylinder(Rt3 - tubethickness, Rt3 - tubethickness, H4, 0.0, DPoint3d.FromXYZ(0.0f, H1 + H2 + H3 + H6, 0.0f));
            var HJ2bzfx = SLZG2zfx.Create3DElements();
            var HJ3bzfx = SLZG1bzfx.Create3DElements();
            var STGJ2bzfx = MELSANOR_ZYJC_CLR.PublicMethod.solid_subtract(HJ2bzfx[0], HJ3bzfx[0]);

            if (insulationThickness > 0.001)
            {
                var BWSLXTfx = new BMCE.SolidCylinder(OD + 2 * insulationThickness * 2, OD + 2 * insulationThickness * 2, H4 + H3, 0.0, DPoint3d.FromXYZ(0.0f, H1 + H2 + H6, 0.0f));
                var BWSLXT1fx = new BMCE.SolidCylinder(OD + 2 * insulationThickness, OD + 2 * insulationThickness, H4 + H3, 0.0, DPoint3d.FromXYZ(0.0f, H1 + H2 + H6, 0.0f));
                var BW3HJ1zfx = BWSLXTfx.Create3DElements();
                var BW3HJ2zfx = BWSLXT1fx.Create3DElements();
                var BW3BWQGT1zfx = MELSANOR_ZYJC_CLR.PublicMethod.solid_subtract(BW3HJ1zfx[0], BW3HJ2zfx[0]);//构建保温墙圈体

                var BW1DBZG2zfx = new BMCE.SolidCylinder(Rt3 + 2 * insulationThickness, Rt3 + 2 * insulationThickness, H4, 0.0, DPoint3d.FromXYZ(0.0f, H1 + H2 + H3 + H6, 0.0f));
                var BW1HJ2zfx = BW1DBZG2zfx.Create3DElements();
                var BW1BWQGT1zfx = MELSANOR_ZYJC_CLR.PublicMethod.solid_subtract(BW1HJ2zfx[0], HJ2bzfx[0]);//构建保温墙圈
                if (lianjiexingshi)
                {
                    FXTG1.Add(BW3BWQGT1zfx);//保温墙圈体
                }
                else
                {
                    FXTG1.Add(BW1BWQGT1zfx);//保温层顶部直线形统
                }
            }

            FXTG.AddRange(LSTGJfx);//添加中间主管第一段
            FXTG.Add(STgyjfx);//添加直通筒体
            FXTG.Add(STGJ123fx);//添加主管第二段
            if (!lianjiexingshi)
            {
                FXTG.Add(STGJ2cfx);//添加下部支管
                FXTG.Add(STGJ2bzfx);//添加顶部直线形统体
            }
            // The rotation is about +X by 87°, pivoting at the origin like the run leg.
            FXTG = app.TranslateElement(FXTG, DMatrix3d.Rotation(DVector3d.FromXYZ(1, 0, 0), Angle.FromDegrees(87)), DPoint3d.FromXYZ(0.0f, 0.0f, 0.0));
            FXTG1 = app.TranslateElement(FXTG1, DMatrix3d.Rotation(DVector3d.FromXYZ(1, 0, 0), Angle.FromDegrees(87)), DPoint3d.FromXYZ(0.0f, 0.0f, 0.0));
            #endregion

            #region 支管体
            // The branch leg is built like the main leg with the same Rta, Rt2 and Rt1a radii, but
            // uses H8 for the straight section and H7 for the cone. It is then turned 180° about
            // −X, so it points opposite to the main leg.
            var ZGT = new List<BM.Components.ElementHolder>();
            var ZGT1 = new List<BM.Components.ElementHolder>();
            // Branch straight section of radius Rta over H8, the branch counterpart of the main
            // leg's H5 section.
            var ZGTy = new BMCE.SolidCylinder(Rta, H8, 0.0);
            var ZGTy1 = new BMCE.SolidCylinder(Rta - tubethickness, H8, 0.0);
            var LSTGHJ4xz = ZGTy.Create3DElements();
            var LSTGHJ5xz = ZGTy1.Create3DElements();
            var STgyj1xz = MELSANOR_ZYJC_CLR.PublicMethod.solid_subtract(LSTGHJ4xz[0], LSTGHJ5xz[0]);

            if (insulationThickness > 0.001)
            {
                var BWT1xz = new BMCE.SolidCylinder(Rta + 2 * insulationThickness, H8, 0.0);
                var BWTHJ1xz = BWT1xz.Create3DElements();
                var BWTGT1xz = MELSANOR_ZYJC_CLR.PublicMethod.solid_subtract(BWTHJ1xz[0], LSTGHJ4xz[0]);
                // The straight shell is rotated at once because it joins ZYZG before the group
                // rotation further down.
                var BWTLST1xz = app.TranslateElement(new List<BM.Components.ElementHolder> { BWTGT1xz }, DMatrix3d.Rotation(DVector3d.FromXYZ(-1, 0, 0), Angle.FromDegrees(180)), DPoint3d.FromXYZ(0.0f, 0.0f, 0.0));
                ZYZG.AddRange(BWTLST1xz);//保温层筒体
            }

            var SLZGxz = new BMCE.SolidCylinder(Rta, Rt2, H7, 0.0, DPoint3d.FromXYZ(0.0f, 0.0f, 0.0), DVector3d.FromXYZ(0.0f, 0.0f, 1.0));
            var SLZG1xz = new BMCE.SolidCylinder(Rta - tubethickness, Rt2 - tubethickness, H7, 0.0, DPoint3d.FromXYZ(0.0f, 0.0f, 0.0), DVector3d.FromXYZ(0.0f, 0.0f, 1.0));
            var HJxz = SLZGxz.Create3DElements();
            var HJ1xz = SLZG1xz.Create3DElements();
            var STGJxz = MELSANOR_ZYJC_CLR.PublicMethod.solid_subtract(HJxz[0], HJ1xz[0]);
            // The cone is moved to y = H8, the top of the branch's straight section.
            var LSTGJ1xz = app.TranslateElement(new List<BM.Components.ElementHolder> { STGJxz }, DMatrix3d.Rotation(DVector3d.FromXYZ(75.0f, 0.0f, 0.0f), Angle.FromDegrees(-90.0f)), DPoint3d.FromXYZ(0.0f, H8, 0.0f));
            if (insulationThickness > 0.001)
            {
                var BWT = new BMCE.SolidCylinder(Rta + 2 * insulationThickness, Rt2 + 2 * insulationThickness, H7, 0.0, DPoint3d.FromXYZ(0.0f, 0.0f, 0.0), DVector3d.FromXYZ(0.0f, 0.0f, 1.0));
                var BWTHJ = BWT.Create3DElements();
                var BWTGT = MELSANOR_ZYJC_CLR.PublicMethod.solid_subtract(BWTHJ[0], HJxz[0]);
                // The pipe copy just above uses the axis (75,0,0), and this copy uses (1,0,0).
                // Both point along +X, so the rotations are the same.
                var BWTLST = app.TranslateElement(new List<BM.Components.ElementHolder> { BWTGT }, DMatrix3d.Rotation(DVector3d.FromXYZ(1.0f, 0.0f, 0.0f), Angle.FromDegrees(-90.0f)), DPoint3d.FromXYZ(0.0f, H8, 0.0f));
                ZGT1.AddRange(BWTLST);//保温层中间筒体
            }

            //中间直线形统
            var ZXZGxz = new BMCE.SolidCylinder(Rt2, Rt2, H2, 0.0, DPoint3d.FromXYZ(0.0f, H7 + H8, 0.0f));
            // The body starts at y = H7 + H8, then the collar at H2 + H7 + H8 and the top at H7 +
            // H2 + H3 + H8, stacked the same way as on the main leg.
            var ZXZG1xz = new BMCE.SolidCylinder(Rt2 - tubethickness, Rt2 - tubethickness, H2, 0.0, DPoint3d.FromXYZ(0.0f, H7 + H8, 0.0f));
            var HJ2xz = ZXZGxz.Create3DElements();
            var HJ3xz = ZXZG1xz.Create3DElements();
            var ZXZGTxz = MELSANOR_ZYJC_CLR.PublicMethod.solid_subtract(HJ2xz[0], HJ3xz[0]);//构建中间直线筒体
            if (insulationThickness > 0.001)
            {
                var BWZXZGxz = new BMCE.SolidCylinder(Rt2 + 2 * insulationThickness, Rt2 + 2 * insulationThickness, H2, 0.0, DPoint3d.FromXYZ(0.0f, H7 + H8, 0.0f));
                var BW2HJxz = BWZXZGxz.Create3DElements();
                var BW2GTxz = MELSANOR_ZYJC_CLR.PublicMethod.solid_subtract(BW2HJxz[0], HJ2xz[0]);//构建保温中间直线筒体
                ZGT1.Add(BW2GTxz);
            }

            //底部管筒体
            var DBZGxz = new BMCE.SolidCylinder(Rt1a, Rt1a, H3, 0.0, DPoint3d.FromXYZ(0.0f, H2 + H7 + H8, 0.0f));
            // Same bore, 8 wider than tubethickness, as on the other collars.
            var DBZG1xz = new BMCE.SolidCylinder(Rt1a - (tubethickness + 8), Rt1a - (tubethickness + 8), H3, 0.0, DPoint3d.FromXYZ(0.0f, H7 + H2 + H8, 0.0f));
            var HJ6xz = DBZGxz.Create3DElements();
            var HJ7xz = DBZG1xz.Create3DElements();
            var DBZGTxz = MELSANOR_ZYJC_CLR.PublicMethod.solid_subtract(HJ6xz[0], HJ7xz[0]);//构建下部管筒体

            if (insulationThickness > 0.001)
            {
                var BW3DBZGxz = new BMCE.SolidCylinder(Rt1a + 2 * insulationThickness, Rt1a + 2 * insulationThickness, H3, 0.0, DPoint3d.FromXYZ(0.0f, H2 + H7 + H8, 0.0f));
                var BW3HJxz = BW3DBZGxz.Create3DElements();
                var BWXBZGTxz = MELSANOR_ZYJC_CLR.PublicMethod.solid_subtract(BW3HJxz[0], HJ6xz[0]);
                //保温的下部管筒体
                if (!lianjiexingshi)
                {
                    ZGT1.Add(BWXBZGTxz);
                }
            }

            //顶部统
            var DBZG2xz = new BMCE.SolidCylinder(Rt2, Rt2, H4, 0.0, DPoint3d.FromXYZ(0.0f, H7 + H2 + H3 + H8, 0.0f));
            var DBZG3xz = new BMCE.SolidCylinder(Rt2 - tubethickness, Rt2 - tubethickness, H4, 0.0, DPoint3d.FromXYZ(0.0f, H7 + H2 + H3 + H8, 0.0f));
            var HJ8xz = DBZG2xz.Create3DElements();
            var HJ9xz = DBZG3xz.Create3DElements();
            var DBZGT1xz = MELSANOR_ZYJC_CLR.PublicMethod.solid_subtract(HJ8xz[0], HJ9xz[0]);
            if (insulationThickness > 0.001)
            {
                //筒体
                var BW3DBZG1xz = new BMCE.SolidCylinder(OD + 2 * insulationThickness * 2, OD + 2 * insulationThickness * 2, H4 + H3, 0.0, DPoint3d.FromXYZ(0.0f, H7 + H2 + H8, 0.0f));
                // Female-end ring as on the other legs, here from y = H7 + H2 + H8 over H3 + H4.
                var BW3DBZG11xz = new BMCE.SolidCylinder(OD + 2 * insulationThickness, OD + 2 * insulationThickness, H4 + H3, 0.0, DPoint3d.FromXYZ(0.0f, H7 + H2 + H8, 0.0f));
                var BW3HJ1xz = BW3DBZG1xz.Create3DElements();
                var BW3HJ1Axz = BW3DBZG11xz.Create3DElements();
                var BW3BWQGTxz = MELSANOR_ZYJC_CLR.PublicMethod.solid_subtract(BW3HJ1xz[0], BW3HJ1Axz[0]);

                //直线筒体
                var BW3DBZG2xz = new BMCE.SolidCylinder(Rt2 + 2 * insulationThickness, Rt2 + 2 * insulationThickness, H4, 0.0, DPoint3d.FromXYZ(0.0f, H7 + H2 + H3 + H8, 0.0f));
                var BW3HJ2xz = BW3DBZG2xz.Create3DElements();
                var BW3BWQGT1xz = MELSANOR_ZYJC_CLR.PublicMethod.solid_subtract(BW3HJ2xz[0], HJ8xz[0]);//构建保温墙圈体
                if (lianjiexingshi)
                {
                    ZGT1.Add(BW3BWQGTxz);//保温层连接端外圈
                }
                else
                {
                    ZGT1.Add(BW3BWQGT1xz);//保温墙圈
                }
            }
            // Pipe pieces for the branch: cone, straight section and body always; collar and top
            // only when the main end is not female.
            ZGT.AddRange(LSTGJ1xz);//添加支线形统体
            ZGT.Add(STgyj1xz);//添加支管筒体
            ZGT.Add(ZXZGTxz);//添加中间直线筒体

            if (!lianjiexingshi)
            {
                ZGT.Add(DBZGTxz);//添加下部支线形统体  
                ZGT.Add(DBZGT1xz);//添加顶部直线形统体 
            }
            // A half-turn about −X, pivoting at the origin, is applied to the pipe and insulation
            // lists alike. The branch's straight shell already received it before going into ZYZG.
            ZGT = app.TranslateElement(ZGT, DMatrix3d.Rotation(DVector3d.FromXYZ(-1, 0, 0), Angle.FromDegrees(180)), DPoint3d.FromXYZ(0.0f, 0.0f, 0.0));
            ZGT1 = app.TranslateElement(ZGT1, DMatrix3d.Rotation(DVector3d.FromXYZ(-1, 0, 0), Angle.FromDegrees(180)), DPoint3d.FromXYZ(0.0f, 0.0f, 0.0));

            #endregion

            // The four straight insulation shells in ZYZG overlap near the origin. They are united
            // into one solid first, so each cut below works on a single body.
            if (insulationThickness > 0.001)
            {
                var Add_all1 = MELSANOR_ZYJC_CLR.PublicMethod.solid_unite(ZYZG.ToArray());//直通主管
                ZYZG.Clear();
                ZYZG.Add(Add_all1);
                // Each cut removes a cylinder with the pipe's outer radius that is one
                // insulationThickness longer than the matching straight section, so the united
                // shell no longer fills any leg's pipe volume. For example, H5 45.36 with 30 of
                // insulation gives a cutter 75.36 long.
                var WKT = new BMCE.SolidCylinder(Rta, H5 + insulationThickness, 0.0);
                var WKTHJ = WKT.Create3DElements();
                var Add_all2 = MELSANOR_ZYJC_CLR.PublicMethod.solid_subtract(ZYZG[0], WKTHJ[0]);

                var WKTzg = new BMCE.SolidCylinder(Rta, H8 + insulationThickness, 0.0);
                var WKTHJzg = WKTzg.Create3DElements();
                // The branch cutter is half-turned like the branch leg, so it lines up with it.
                var WKTLSTzg = app.TranslateElement(WKTHJzg, DMatrix3d.Rotation(DVector3d.FromXYZ(-1, 0, 0), Angle.FromDegrees(180)), DPoint3d.FromXYZ(0.0f, 0.0f, 0.0));
                var Add_all3 = MELSANOR_ZYJC_CLR.PublicMethod.solid_subtract(Add_all2, WKTLSTzg[0]);

                var WKT1 = new BMCE.SolidCylinder(Rtb, H6 + insulationThickness, 0.0);
                var WKTHJ1 = WKT1.Create3DElements();
                // The two run cutters take the −X and +X 87° rotations of the two run legs.
                var WKTLST1 = app.TranslateElement(WKTHJ1, DMatrix3d.Rotation(DVector3d.FromXYZ(-1, 0, 0), Angle.FromDegrees(87)), DPoint3d.FromXYZ(0.0f, 0.0f, 0.0));
                var Add_all4 = MELSANOR_ZYJC_CLR.PublicMethod.solid_subtract(Add_all3, WKTLST1[0]);

                var WKT2 = new BMCE.SolidCylinder(Rtb, H6 + insulationThickness, 0.0);
                var WKTHJ2 = WKT2.Create3DElements();
                var WKTLST2 = app.TranslateElement(WKTHJ2, DMatrix3d.Rotation(DVector3d.FromXYZ(1, 0, 0), Angle.FromDegrees(87)), DPoint3d.FromXYZ(0.0f, 0.0f, 0.0));
                var Add_all5 = MELSANOR_ZYJC_CLR.PublicMethod.solid_subtract(Add_all4, WKTLST2[0]);

                // Add_all collects the cut straight shells and every leg's remaining insulation
                // pieces. In the female case it already holds the main leg's OD-based ring, added
                // earlier.
                Add_all.Add(Add_all5);//组合带保温
                Add_all.AddRange(ZXZGS);
                Add_all.AddRange(LSTG1);
                Add_all.AddRange(FXTG1);
                Add_all.AddRange(ZGT1);
            }
            // The same threshold is tested again, so all insulation is united only when insulation
            // pieces were built; otherwise Add_all stays empty.
            if (insulationThickness > 0.001)
            {//把带保温的模型合成为一体
                // All insulation pieces become one solid, which is then the only item left in
                // Add_all.
                var HBBW = MELSANOR_ZYJC_CLR.PublicMethod.solid_unite(Add_all.ToArray());
                Add_all.Clear();
                Add_all.Add(HBBW);
            }
            // The pipe pieces from all four legs are united into one solid before the bores are
            // cut, so each bore passes through every piece that overlaps at the junction.
            XTT.AddRange(ZXZGJ);
            XTT.AddRange(LSTG);
            XTT.AddRange(FXTG);
            XTT.AddRange(ZGT);

            // XTT ends up holding only the united pipe solid DPBYLX, which is the start of the
            // cutting chain.
            var DPBYLX = MELSANOR_ZYJC_CLR.PublicMethod.solid_unite(XTT.ToArray());
            XTT.Clear();
            XTT.Add(DPBYLX);

            // Bores are cut from the united solid in this order: main (radius Rta − tubethickness,
            // length H5), branch (length H8, half-turned), then both run legs (radius Rtb −
            // tubethickness, length H6, ±87°). These bores cover only the straight sections; the
            // cones, bodies and collars keep the hollows they were given when built.
            var SHZGSLBY = new BMCE.SolidCylinder(Rta - tubethickness, H5, 0.0);

            var Cfg1 = SHZGSLBY.Create3DElements();//需要切割实体
            var CgResult = MELSANOR_ZYJC_CLR.PublicMethod.solid_subtract(DPBYLX, Cfg1[0]);//切割的运算方法

            var SHZGSLBY1 = new BMCE.SolidCylinder(Rta - tubethickness, H8, 0.0);
            List<BM.Components.ElementHolder> SHZGSLBY1L = app.TranslateElement(SHZGSLBY1.Create3DElements(), DMatrix3d.Rotation(DVector3d.FromXYZ(-1, 0, 0), Angle.FromDegrees(180)), DPoint3d.FromXYZ(0.0f, 0.0f, 0.0));
            var CgResult2 = MELSANOR_ZYJC_CLR.PublicMethod.solid_subtract(CgResult, SHZGSLBY1L[0]);//切割的运算方法

            var SLZG2bzsb = new BMCE.SolidCylinder(Rtb - tubethickness, H6, 0.0);
            var SLZG2bt = app.TranslateElement(SLZG2bzsb.Create3DElements(), DMatrix3d.Rotation(DVector3d.FromXYZ(-1, 0, 0), Angle.FromDegrees(87)), DPoint3d.FromXYZ(0.0f, 0.0f, 0.0));
            var CgResult4 = MELSANOR_ZYJC_CLR.PublicMethod.solid_subtract(CgResult2, SLZG2bt[0]);//切割的运算方法
            var SLZG2bzsb1 = new BMCE.SolidCylinder(Rtb - tubethickness, H6, 0.0);
            var SLZG2bt1 = app.TranslateElement(SLZG2bzsb1.Create3DElements(), DMatrix3d.Rotation(DVector3d.FromXYZ(1, 0, 0), Angle.FromDegrees(87)), DPoint3d.FromXYZ(0.0f, 0.0f, 0.0));
            // CgResult6, the pipe with all four bores cut, is the one pipe solid in the output.
            var CgResult6 = MELSANOR_ZYJC_CLR.PublicMethod.solid_subtract(CgResult4, SLZG2bt1[0]);//切割的运算方法

            // Only the insulation is in ZJJH during the tagging loop, so the Insulation graphics
            // type is set on it and not on the pipe solid added afterwards.
            ZJJH.AddRange(Add_all);

            foreach (BM.Components.ElementHolder element in ZJJH)
            {
                element.SetGraphicsType(BM.Components.BMdGraphicsType.Insulation, false);//保温层
            }
            ZJJH.Add(CgResult6);
            elements = ZJJH;
            // The model was built around the origin. Turning it −90° about Z and moving it by
            // _mainLength along X puts the junction at (_mainLength, 0, 0), the same point
            // registered with AddCenterPoint.
            elements = app.TranslateElement(elements, DMatrix3d.Rotation(DVector3d.FromXYZ(0f, 0f, 1f), Angle.FromDegrees(-90f)), DPoint3d.FromXYZ(_mainLength, 0d, 0d));
            //偏移
            AddCenterPoint(DPoint3d.FromXYZ(_mainLength, 0d, 0d));

            // 设置组件模型的显示样式
            BMC.Common.DrawGeometry.BaseGeometry.SetSymbologyForElementTypes(elements, 0, -1, Bentley.OpenPlant.Modeler.Api.BMSymbolBasisType.BySymbology, this._bmECObject);

            // 添加端口
            AdjustGeometryForFemaleEndPreps((BM.Components.Port)mainPort);
            CreateEndPreps();

            // Center lines are appended after the symbology call, so they are not passed to it and
            // keep the line style and CenterLine type set in Create_CenterLines.
            elements.AddRange(Create_CenterLines());//添加中线组件模型

            return elements;
        }

        /// <summary>
        /// 方法名称: Create_CenterLines
        /// 描述 : 创建中心线
        /// </summary>
        /// <returns></returns>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public List<BM.Components.ElementHolder> Create_CenterLines()
        {
            // Builds four center lines, one from each port's location to a shared end point pt2.
            // The ports must already be initialized, which Setup does through
            // portInitializationSetup.
            List<BM.Components.ElementHolder> elementHolders = new List<BM.Components.ElementHolder>();          // 中线集合
                                                                                                                  // 端口（主管端口）起点
            DPoint3d pt1 = ((BM.Components.Port)mainPort).LocationInMM;                // 中心点

            // pt2 starts at the origin, but both switch cases overwrite it.
            DPoint3d pt2 = DPoint3d.FromXYZ(0, 0, 0);
            switch (lianjiexingshi)
            {
                // For a female main end, pt2 is pulled back by H3 + H4, the length of the collar
                // and top that are not modelled in that case. For example, _mainLength 93.1 with
                // H3 11.61 and H4 3.44 gives x = 78.05.
                case true:
                    pt2 = DPoint3d.FromXYZ(_mainLength - H3 - H4, 0, 0);
                    break;
                case false:
                    pt2 = DPoint3d.FromXYZ(_mainLength, 0, 0);
                    break;
            }

            // Each line is created through its own new BMApplication, and all four get the same
            // weight 1, style 4 and CenterLine type.
            BM.Components.ElementHolder l1 = new BM.Components.BMApplication().CreateLineElement(pt1, pt2);       // 创建线

            l1.LineWeight = 1;                                       // 线的粗细
            l1.LineStyle = 4;                                       // 线的样式
            l1.SetGraphicsType(BM.Components.BMdGraphicsType.CenterLine, false);           // 设置线是中线            

            DPoint3d pt3 = ((BM.Components.Port)runPort).LocationInMM;                      // 端口（直通端口）起点

            // The run, branch and branch-run lines all end at the same pt2 as the main line, so
            // the four lines meet at one point.
            BM.Components.ElementHolder l2 = new BM.Components.BMApplication().CreateLineElement(pt3, pt2);           // 创建线

            l2.LineWeight = 1;                                        // 线的粗细
            l2.LineStyle = 4;                                         // 线的样式
            l2.SetGraphicsType(BM.Components.BMdGraphicsType.CenterLine, false);             // 设置线是中线

            DPoint3d pt4 = ((BM.Components.Port)branchPort).LocationInMM;                           // 端口（支管端口）起点

            BM.Components.ElementHolder l3 = new BM.Components.BMApplication().CreateLineElement(pt4, pt2);           // 创建线

            l3.LineWeight = 1;                                         // 线的粗细
            l3.LineStyle = 4;                                          // 线的样式
            l3.SetGraphicsType(BM.Components.BMdGraphicsType.CenterLine, false);              // 设置线是中线

            DPoint3d pt5 = ((BM.Components.Port)branchRunPort).LocationInMM;                 // 端口（支管直通端口）起点

            BM.Components.ElementHolder l4 = new BM.Components.BMApplication().CreateLineElement(pt5, pt2);        // 创建线

            l4.LineWeight = 1;                                           // 线的粗细
            l4.LineStyle = 4;                                            // 线的样式
            l4.SetGraphicsType(BM.Components.BMdGraphicsType.CenterLine, false);                // 设置线是中线

            // The lines are added in the order main, run, branch, branch-run.
            elementHolders.Add(l1);
            elementHolders.Add(l2);
            elementHolders.Add(l3);
            elementHolders.Add(l4);

            return elementHolders;
        }


        /// <summary>
        /// 初始化Setup
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public override void Setup()
        {
            // base.Setup runs before any property is read here; portInitializationSetup at the end
            // then sets the port lengths and angles from the values derived below.
            base.Setup();//调用基类中的Setup()方法

            // All lengths are read in millimetres, and every radius and length derived below is in
            // the same unit.
            LENGTH_M = _bmECObject.GetDoubleValueInMM("DESIGN_LENGTH_CENTER_TO_OUTLET_END");//出口端长度
            LENGTH_R = _bmECObject.GetDoubleValueInMM("DESIGN_LENGTH_CENTER_TO_RUN_END");//直通端长度
            LENGTH_B = _bmECObject.GetDoubleValueInMM("DESIGN_LENGTH_CENTER_TO_BRANCH_END");//支管端长度
            //外径
            OD = _bmECObject.GetDoubleValueInMM("OUTSIDE_DIAMETER");
            // tubethickness may be raised by 20 further down, and the raised value is the one
            // every bore and insulation calculation then uses.
            tubethickness = _bmECObject.GetDoubleValueInMM("WALL_THICKNESS");

            //设计三通的直径
            Hz = LENGTH_B * 2;//整体高度
            // Every dimension derives from LENGTH_B, LENGTH_M, LENGTH_R, OD and tubethickness. For
            // example, lengths of 100, 100 and 100 with OD 50 and wall 5 give Hz 200, H6 54, Rt2 =
            // Rt3 = 55, Ha 56 and Hb 58.
            H6 = LENGTH_B * 0.54;//正下方直通段管体长度
            Rt2 = OD + tubethickness;//圆柱体外半径，基于管径、壁厚设计
            Rt3 = OD + tubethickness;
            Ha = LENGTH_M * 0.56;//出口直径
            Hb = LENGTH_R * 0.58;//支管直径

            // The collars are 13 % wider than the bodies; with Rt2 at 55 this gives 62.15.
            Rt1a = 1.13 * Rt2;//下部连接支管外半径
            Rt1b = 1.13 * Rt3;//支管连接支管外半径
            // The wall is raised by 20 only when tubethickness is at most collar radius − body
            // radius − 20. For example, 62.15 − 55 − 20 = −12.85, so a wall of 5 is kept.
            if (tubethickness <= Rt1a - Rt2 - 20 || tubethickness <= Rt1b - Rt3 - 20)
            {
                tubethickness = tubethickness + 20;
            }
            // Hz is kept above Ha + Hb because H2, H3 and H4 scale with Hz − Ha − Hb; otherwise Hz
            // becomes Ha + Hb + 1, which makes that difference 1. For example, LENGTH_M 200,
            // LENGTH_R 200 and LENGTH_B 100 give Ha 112, Hb 116 and Hz 229, so H2 becomes 0.315.
            if (Ha + Hb >= Hz)
            { Hz = Ha + Hb + 1; }
            // The straight sections take 91 % of the body radius: 0.91 × 55 = 50.05.
            Rta = 0.91 * Rt2;//下部筒体外半径
            Rtb = 0.91 * Rt3;//支管筒体外半径
            H1 = 0.1 * Ha;//下部带切角管与下部筒体外长
            // H2, H3 and H4 split half of Hz − Ha − Hb in shares of 0.63, 0.27 and 0.08, which
            // together make 0.98 of that half. For example, (200 − 56 − 58) × 0.5 = 43 gives
            // 27.09, 11.61 and 3.44.
            H2 = 0.63 * (Hz - Ha - Hb) * 0.5;//上部筒体管长
            H3 = 0.27 * (Hz - Ha - Hb) * 0.5;//出口处中间筒体过渡管长(不含切角部分)
            H4 = 0.08 * (Hz - Ha - Hb) * 0.5;//上部圆锥管长
            // H1 and H5 come from Ha, and H7 and H8 from Hb, in the same 0.1 and 0.81 shares: Ha
            // 56 gives H1 5.6 and H5 45.36, and Hb 58 gives H7 5.8 and H8 46.98.
            H5 = 0.81 * Ha;//下部筒体管长

            H7 = 0.1 * Hb;//支管部分筒体管长
            H8 = 0.81 * Hb;//支管上部筒体到下部筒体管长

            #region 添加外部显示属
            //获取实例的“管线号”值
            var lineNumber = _bmECObject.GetStringValue("LINENUMBER");
            // Each plant property read here is copied into its display property exactly as read.
            _bmECObject.SetStringValue("C_guandaobianhao", lineNumber);
            //获取实例的“管道等级”值
            var specification = _bmECObject.GetStringValue("SPECIFICATION");
            _bmECObject.SetStringValue("C_guandaodengji", specification);
            //获取实例的“保温材料”值
            var insulationMaterial = _bmECObject.GetStringValue("INSULATION");
            _bmECObject.SetStringValue("C_baowencailiao", insulationMaterial);
            //获取实例的“保温厚度”值
            string gerezhi;
            var insulationThicknessInMM = _bmECObject.GetDoubleValueInMM("INSULATION_THICKNESS");
            // The insulation thickness is stored unitless, in mm, in G_houdu and read back below
            // as houdu for the area and volume formulas.
            _bmECObject.SetUnitlessDoubleValue("G_houdu", insulationThicknessInMM);

            double mianji, tiji, dangliangchangdu;

            var guandaowaijing = _bmECObject.GetUnitlessDoubleValue("G_guandaowaijing");
            dangliangchangdu = _bmECObject.GetUnitlessDoubleValue("G_dangliangchangdu");

            // The equivalent length counts H2 + H3 + H4 twice, once for the main leg and once for
            // the branch leg, plus H1 and H5 of the main leg and H7 and H8 of the branch. With the
            // sample dimensions: 5.6 + 2 × 42.14 + 45.36 + 5.8 + 46.98 = 188.02.
            dangliangchangdu = H1 + (H2 + H3 + H4) * 2 + H5 + H7 + H8;
            _bmECObject.SetUnitlessDoubleValue("G_dangliangchangdu", dangliangchangdu);
            var houdu = _bmECObject.GetUnitlessDoubleValue("G_houdu");

            // Area and volume are written as strings with a unit suffix appended, so readers of
            // these properties get text rather than numbers; both grow linearly with
            // dangliangchangdu.
            mianji = Math.PI * (guandaowaijing + 2.1 * houdu + 0.0082) * dangliangchangdu;
            _bmECObject.SetStringValue("G_mianji", mianji + "(m2)");
            tiji = Math.PI * (guandaowaijing + 1.033 * houdu) * 1.033 * houdu * dangliangchangdu;
            _bmECObject.SetStringValue("G_tiji", tiji + "(m3)");

            //获取实例的“隔热类型”值
            gerezhi = _bmECObject.GetStringValue("G_gerezhi");
            // Recognised insulation type codes are replaced by a single letter. Any other value,
            // including one already converted by an earlier Setup, is left unchanged.
            if (gerezhi == "MELSANOR_baowen")
            {
                _bmECObject.SetStringValue("G_gerezhi", "H");
            }
            else if (gerezhi == "MELSANOR_baoleng")
            {
                _bmECObject.SetStringValue("G_gerezhi", "C");
            }
            else if (gerezhi == "MELSANOR_fangtang")
            {
                _bmECObject.SetStringValue("G_gerezhi", "P");
            }
            else if (gerezhi == "MELSANOR_fangjielu")
            {
                _bmECObject.SetStringValue("G_gerezhi", "D");
            }
            else if (gerezhi == "MELSANOR_zhengqibanre")
            {
                _bmECObject.SetStringValue("G_gerezhi", "S");
            }
            else if (gerezhi == "MELSANOR_dianbanre")
            {
                _bmECObject.SetStringValue("G_gerezhi", "E");
            }
            else if (gerezhi == "MELSANOR_gesheng")
            {
                _bmECObject.SetStringValue("G_gerezhi", "N");
            }

            //根据主管端口的连接形式判断是否为内螺纹或承插焊连接
            lianjiexingshi = this._bmECObject.Ports[0].Instance["END_PREPARATION"].StringValue == "THREADED_FEMALE" || this._bmECObject.Ports[0].Instance["END_PREPARATION"].StringValue == "SOCKET_WELD_FEMALE";
            // lianjiexingshi, set just above, is true when port 0's END_PREPARATION is
            // THREADED_FEMALE or SOCKET_WELD_FEMALE. It decides which collar, top and insulation
            // pieces Create3DElements builds and where the center lines meet.
            if (!this._bmECObject.Instance.IsReadOnly)
            {
                // LENGTH is written only when the instance is writable, as 2 × LENGTH_B, which is
                // the value of Hz before any increase.
                _bmECObject.SetDoubleValueFromMM("LENGTH", LENGTH_B * 2);
            }

            #endregion

            //端口设置
            portInitializationSetup(H1 + H2 + H3 + H4 + H5, H2 + H3 + H4 + H7 + H8, H1 + H2 + H3 + H4 + H6, 87);
        }


        /// <summary>
        /// 方法名称: portInitializationSetup
        /// 描述 : 端口设置
        /// </summary>
        /// <param name="mainLength"></param>
        /// <param name="runLength"></param>
        /// <param name="branchLength"></param>
        /// <param name="branchAngle"></param>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        protected void portInitializationSetup(double mainLength, double runLength, double branchLength, double branchAngle)
        {
            //主管长度
            _mainLength = mainLength;
            //直通长度
            _runLength = runLength;
            //支管长度
            _branchLength = branchLength;

            //直通角度
            _runAngle.Degrees = 0;
            //支管角度
            _branchAngle.Degrees = branchAngle;
            //支管直通角度
            _branchRunAngle.Degrees = -branchAngle;
            //端口是否共面
            coplanar = false;

            // The lengths and angles are stored before portsinitialization runs. Setup passes main
            // = H1+H2+H3+H4+H5, run = H2+H3+H4+H7+H8, branch = H1+H2+H3+H4+H6 and an angle of 87°,
            // giving 93.1, 94.92 and 101.74 with the sample dimensions, a run angle of 0, a branch
            // angle of 87° and a branch-run angle of −87°. _mainLength also places the model in
            // Create3DElements and sets pt2 in Create_CenterLines.
            portsinitialization();
        }
    }
}
