/*
 * Reads a camera's video-sensor settings through one HHSDK configuration call and returns them to
 * the caller through ref parameters. The single method takes an already open server handle,
 * fetches a VIDEO_IN_SENSOR_S structure with the NETCMD_GET_VI_SENSOR command, and copies its
 * exposure, white-balance, image-tuning, backlight, anti-fog and gain fields into the caller's
 * variables. It then turns the raw maximum exposure time into a step index from 0 to 255 through a
 * long chain of range tests. It returns false without assigning any output when the handle is zero
 * or the SDK does not report success, and true otherwise. Nothing here opens or closes the handle,
 * so its lifetime is managed by the caller.
 */
using System;
using System.Windows.Forms;


namespace Veltetec
{
    public partial class MainForm
    {
        /// <summary>
        /// Outputs are written only on the success path, so the caller's variables are meaningful
        /// only when this returns true; on a false return they still hold whatever the caller
        /// passed in. expValue is the one output not copied straight from the structure: it is
        /// derived from wExpTimeMax by the range chain below. For a wExpTimeMax above 8000 no
        /// branch matches, so expValue keeps the caller's value even though the method still
        /// returns true. Callers that need a defined expValue in that case must set it before the
        /// call.
        /// </summary>
        private bool GetVideoParamsAll(IntPtr mServerHandle, ref byte isAEC, ref uint expValue, ref uint wExpTimeMax, ref byte isAwb, ref ushort wbR, ref ushort wbG, ref ushort wbB, ref byte BRIGHTNESS, ref byte HUE, ref byte CONTRAST, ref byte SHARPNESS, ref byte GAMMA, ref byte SATURATION, ref byte AUTOBLC, ref byte BLCLEVEL, ref byte ANTIFOG, ref byte AGCLEVEL)
        {
            // A zero handle means there is no connection to query, so the method stops before the
            // SDK is ever called and no native function receives an empty handle.
            if (mServerHandle == IntPtr.Zero)
            {
                return false;
            }
            // Passed as the last out argument of GetServerConfig, which supplies its value; the
            // zero here is only the starting value of the local.
            Byte result_len = 0;

            // A default-filled structure is handed to the SDK by ref so the call can fill it in
            // place; every output below is then read from this local value after the call has
            // returned.
            HHSDK.VIDEO_IN_SENSOR_S videoSensor = new HHSDK.VIDEO_IN_SENSOR_S();
            // Marshal.SizeOf gives the unmanaged size of the structure. Because the variable is
            // then passed as an out argument, the SDK call supplies the value it holds afterwards.
            int StructureSize = System.Runtime.InteropServices.Marshal.SizeOf(videoSensor);

            // One call fetches the whole sensor block at once. The command code selects which
            // configuration the device returns, and the HHERR_CODE result is the only success
            // signal this method checks.
            HHSDK.HHERR_CODE hr = HHSDK.GetServerConfig(mServerHandle, HHSDK.HHCMD_NET.NETCMD_GET_VI_SENSOR, ref videoSensor, out StructureSize, out result_len);
            // Every result other than HHERR_SUCCESS is reported to the caller only as false; the
            // specific error code is not passed on, so a caller cannot tell a device error from
            // any other failure.
            if (hr != HHSDK.HHERR_CODE.HHERR_SUCCESS)
            {
                // The copy into the outputs lives only in the else branch, so on this path every
                // ref argument is left exactly as the caller supplied it.
                return false;
            }
            else
            {
                HHSDK.VIDEO_IN_SENSOR_E VISensorType = HHSDK.VIDEO_IN_SENSOR_E.VI_SENSOR_NONE;
                uint capVal = 0;
                VISensorType = ((HHSDK.VIDEO_IN_SENSOR_E)(capVal | 201580319));
                videoSensor.eValidSetting = VISensorType;

                // Gain, backlight and anti-fog settings are single bytes copied as-is with no
                // scaling or range check, so the caller sees exactly what the device reported.
                AGCLEVEL = videoSensor.byAgcLevel;
                AUTOBLC = videoSensor.byAutoBlc;
                BLCLEVEL = videoSensor.byBlcLevel;
                ANTIFOG = videoSensor.byAntiFog;


                // The automatic-exposure and automatic-white-balance flags pass through as raw
                // bytes, so whatever value convention the device uses for on and off reaches the
                // caller unchanged.
                isAEC = videoSensor.byAutoExposureEx;
                isAwb = videoSensor.byAutoAwb;
                // The white-balance channel fields are bytes while the outputs are ushort, so the
                // implicit widening keeps each channel within 0 to 255 even though the output type
                // could hold more.
                wbR = videoSensor.byAwbRed;
                wbG = videoSensor.byAwbGreen;
                wbB = videoSensor.byAwBblue;
                // Brightness, hue, contrast, sharpness, gamma and saturation are copied byte for
                // byte; no conversion between the device's scale and any display scale happens
                // here.
                BRIGHTNESS = videoSensor.byBrightness;
                HUE = videoSensor.byHue;
                CONTRAST = videoSensor.byContrast;
                SHARPNESS = videoSensor.bySharpness;
                GAMMA = videoSensor.byGamma;
                SATURATION = videoSensor.bySaturation;
                // The raw maximum exposure time is stored in the caller's uint before the mapping
                // runs, so the chain tests the same value the caller receives, and the mapping
                // never changes it.
                wExpTimeMax = videoSensor.wExpTimeMax;
                Byte AUTOBLC1 = videoSensor.byAutoBlc;
                Byte BLCLEVEL1 = videoSensor.byBlcLevel;

                // The chain maps wExpTimeMax onto a step index in three regions: steps 1 to 164
                // cover 30 to 450 at roughly 2.55 units each, steps 165 to 226 cover 450 to 3000
                // at about 41 units each, and steps 227 to 255 cover 3000 to 8000 at about 172
                // units each. Each test excludes its lower bound and includes its upper bound, and
                // each lower bound equals the previous upper bound, so the ranges never overlap
                // and a value on a boundary belongs to the lower step. Since wExpTimeMax is
                // unsigned, this first lower bound holds for every value.
                if ((wExpTimeMax >= 0) && (wExpTimeMax <= 30))
                {
                    // Step 0 is the widest step of the fine region: every value from 0 through 30
                    // lands here, so 0, 15 and 30 all give expValue 0.
                    expValue = 0;
                }
                else if ((wExpTimeMax > 30) && (wExpTimeMax <= 33))
                {
                    // The fine region starts here: 31 through 33 give 1, and step 2 begins at 34.
                    // Widths after this are mostly 3 and 2 in turn.
                    expValue = 1;
                }
                else if ((wExpTimeMax > 33) && (wExpTimeMax <= 35))
                {
                    expValue = 2;
                }
                else if ((wExpTimeMax > 35) && (wExpTimeMax <= 38))
                {
                    expValue = 3;
                }
                else if ((wExpTimeMax > 38) && (wExpTimeMax <= 40))
                {
                    expValue = 4;
                }
                else if ((wExpTimeMax > 40) && (wExpTimeMax <= 43))
                {
                    expValue = 5;
                }
                else if ((wExpTimeMax > 43) && (wExpTimeMax <= 45))
                {
                    expValue = 6;
                }
                else if ((wExpTimeMax > 45) && (wExpTimeMax <= 48))
                {
                    expValue = 7;
                }
                else if ((wExpTimeMax > 48) && (wExpTimeMax <= 50))
                {
                    expValue = 8;
                }
                else if ((wExpTimeMax > 50) && (wExpTimeMax <= 53))
                {
                    expValue = 9;
                }
                else if ((wExpTimeMax > 53) && (wExpTimeMax <= 55))
                {
                    expValue = 10;
                }
                else if ((wExpTimeMax > 55) && (wExpTimeMax <= 58))
                {
                    // Worked example: wExpTimeMax 57 fails every earlier upper bound, the last
                    // being 55, and passes 55 < 57 ≤ 58, so expValue becomes 11.
                    expValue = 11;
                }
                else if ((wExpTimeMax > 58) && (wExpTimeMax <= 61))
                {
                    // Two 3-wide steps meet here, 56 to 58 for step 11 and 59 to 61 for step 12.
                    // Such pairs recur about every eleven steps, for example again at steps 22 and
                    // 23. They keep each upper bound close to 30 + 2.546 × step rounded, so the
                    // spacing does not drift.
                    expValue = 12;
                }
                else if ((wExpTimeMax > 61) && (wExpTimeMax <= 63))
                {
                    expValue = 13;
                }
                else if ((wExpTimeMax > 63) && (wExpTimeMax <= 66))
                {
                    expValue = 14;
                }
                else if ((wExpTimeMax > 66) && (wExpTimeMax <= 68))
                {
                    expValue = 15;
                }
                else if ((wExpTimeMax > 68) && (wExpTimeMax <= 71))
                {
                    // Checking the spacing rule: 30 + 2.546 × 16 ≈ 70.7, which rounds to 71, the
                    // upper bound of this step.
                    expValue = 16;
                }
                else if ((wExpTimeMax > 71) && (wExpTimeMax <= 73))
                {
                    expValue = 17;
                }
                else if ((wExpTimeMax > 73) && (wExpTimeMax <= 76))
                {
                    expValue = 18;
                }
                else if ((wExpTimeMax > 76) && (wExpTimeMax <= 78))
                {
                    expValue = 19;
                }
                else if ((wExpTimeMax > 78) && (wExpTimeMax <= 81))
                {
                    expValue = 20;
                }
                else if ((wExpTimeMax > 81) && (wExpTimeMax <= 83))
                {
                    expValue = 21;
                }
                else if ((wExpTimeMax > 83) && (wExpTimeMax <= 86))
                {
                    expValue = 22;
                }
                else if ((wExpTimeMax > 86) && (wExpTimeMax <= 89))
                {
                    expValue = 23;
                }
                else if ((wExpTimeMax > 89) && (wExpTimeMax <= 91))
                {
                    expValue = 24;
                }
                else if ((wExpTimeMax > 91) && (wExpTimeMax <= 94))
                {
                    expValue = 25;
                }
                else if ((wExpTimeMax > 94) && (wExpTimeMax <= 96))
                {
                    expValue = 26;
                }
                else if ((wExpTimeMax > 96) && (wExpTimeMax <= 99))
                {
                    // Worked example: wExpTimeMax 98 passes 96 < 98 ≤ 99, so expValue becomes 27;
                    // by the spacing rule the bound 30 + 2.546 × 27 ≈ 98.7 also rounds to 99.
                    expValue = 27;
                }
                else if ((wExpTimeMax > 99) && (wExpTimeMax <= 101))
                {
                    // A value of exactly 100 lands here at step 28, while 99 stays one step lower
                    // at 27 because each upper bound is inclusive.
                    expValue = 28;
                }
                else if ((wExpTimeMax > 101) && (wExpTimeMax <= 104))
                {
                    expValue = 29;
                }
                else if ((wExpTimeMax > 104) && (wExpTimeMax <= 106))
                {
                    expValue = 30;
                }
                else if ((wExpTimeMax > 106) && (wExpTimeMax <= 109))
                {
                    expValue = 31;
                }
                else if ((wExpTimeMax > 109) && (wExpTimeMax <= 111))
                {
                    expValue = 32;
                }
                else if ((wExpTimeMax > 111) && (wExpTimeMax <= 114))
                {
                    expValue = 33;
                }
                else if ((wExpTimeMax > 114) && (wExpTimeMax <= 117))
                {
                    expValue = 34;
                }
                else if ((wExpTimeMax > 117) && (wExpTimeMax <= 119))
                {
                    expValue = 35;
                }
                else if ((wExpTimeMax > 119) && (wExpTimeMax <= 122))
                {
                    // Worked example: wExpTimeMax 120 is above the bound 119 of step 35 and within
                    // 122, so expValue becomes 36.
                    expValue = 36;
                }
                else if ((wExpTimeMax > 122) && (wExpTimeMax <= 124))
                {
                    expValue = 37;
                }
                else if ((wExpTimeMax > 124) && (wExpTimeMax <= 127))
                {
                    expValue = 38;
                }
                else if ((wExpTimeMax > 127) && (wExpTimeMax <= 129))
                {
                    expValue = 39;
                }
                else if ((wExpTimeMax > 129) && (wExpTimeMax <= 132))
                {
                    expValue = 40;
                }
                else if ((wExpTimeMax > 132) && (wExpTimeMax <= 134))
                {
                    expValue = 41;
                }
                else if ((wExpTimeMax > 134) && (wExpTimeMax <= 137))
                {
                    expValue = 42;
                }
                else if ((wExpTimeMax > 137) && (wExpTimeMax <= 139))
                {
                    expValue = 43;
                }
                else if ((wExpTimeMax > 139) && (wExpTimeMax <= 142))
                {
                    expValue = 44;
                }
                else if ((wExpTimeMax > 142) && (wExpTimeMax <= 145))
                {
                    expValue = 45;
                }
                else if ((wExpTimeMax > 145) && (wExpTimeMax <= 147))
                {
                    expValue = 46;
                }
                else if ((wExpTimeMax > 147) && (wExpTimeMax <= 150))
                {
                    expValue = 47;
                }
                else if ((wExpTimeMax > 150) && (wExpTimeMax <= 152))
                {
                    expValue = 48;
                }
                else if ((wExpTimeMax > 152) && (wExpTimeMax <= 155))
                {
                    expValue = 49;
                }
                else if ((wExpTimeMax > 155) && (wExpTimeMax <= 157))
                {
                    expValue = 50;
                }
                else if ((wExpTimeMax > 157) && (wExpTimeMax <= 160))
                {
                    expValue = 51;
                }
                else if ((wExpTimeMax > 160) && (wExpTimeMax <= 162))
                {
                    expValue = 52;
                }
                else if ((wExpTimeMax > 162) && (wExpTimeMax <= 165))
                {
                    expValue = 53;
                }
                else if ((wExpTimeMax > 165) && (wExpTimeMax <= 167))
                {
                    expValue = 54;
                }
                else if ((wExpTimeMax > 167) && (wExpTimeMax <= 170))
                {
                    expValue = 55;
                }
                else if ((wExpTimeMax > 170) && (wExpTimeMax <= 173))
                {
                    expValue = 56;
                }
                else if ((wExpTimeMax > 173) && (wExpTimeMax <= 175))
                {
                    expValue = 57;
                }
                else if ((wExpTimeMax > 175) && (wExpTimeMax <= 178))
                {
                    expValue = 58;
                }
                else if ((wExpTimeMax > 178) && (wExpTimeMax <= 180))
                {
                    expValue = 59;
                }
                else if ((wExpTimeMax > 180) && (wExpTimeMax <= 183))
                {
                    expValue = 60;
                }
                else if ((wExpTimeMax > 183) && (wExpTimeMax <= 185))
                {
                    expValue = 61;
                }
                else if ((wExpTimeMax > 185) && (wExpTimeMax <= 188))
                {
                    expValue = 62;
                }
                else if ((wExpTimeMax > 188) && (wExpTimeMax <= 190))
                {
                    expValue = 63;
                }
                else if ((wExpTimeMax > 190) && (wExpTimeMax <= 193))
                {
                    expValue = 64;
                }
                else if ((wExpTimeMax > 193) && (wExpTimeMax <= 195))
                {
                    expValue = 65;
                }
                else if ((wExpTimeMax > 195) && (wExpTimeMax <= 198))
                {
                    expValue = 66;
                }
                else if ((wExpTimeMax > 198) && (wExpTimeMax <= 201))
                {
                    // Another pair of 3-wide steps appears here, 196 to 198 for step 66 and 199 to
                    // 201 for step 67, following the same roughly eleven-step pattern.
                    expValue = 67;
                }
                else if ((wExpTimeMax > 201) && (wExpTimeMax <= 203))
                {
                    expValue = 68;
                }
                else if ((wExpTimeMax > 203) && (wExpTimeMax <= 206))
                {
                    expValue = 69;
                }
                else if ((wExpTimeMax > 206) && (wExpTimeMax <= 208))
                {
                    expValue = 70;
                }
                else if ((wExpTimeMax > 208) && (wExpTimeMax <= 211))
                {
                    expValue = 71;
                }
                else if ((wExpTimeMax > 211) && (wExpTimeMax <= 213))
                {
                    expValue = 72;
                }
                else if ((wExpTimeMax > 213) && (wExpTimeMax <= 216))
                {
                    expValue = 73;
                }
                else if ((wExpTimeMax > 216) && (wExpTimeMax <= 218))
                {
                    expValue = 74;
                }
                else if ((wExpTimeMax > 218) && (wExpTimeMax <= 221))
                {
                    expValue = 75;
                }
                else if ((wExpTimeMax > 221) && (wExpTimeMax <= 223))
                {
                    expValue = 76;
                }
                else if ((wExpTimeMax > 223) && (wExpTimeMax <= 226))
                {
                    expValue = 77;
                }
                else if ((wExpTimeMax > 226) && (wExpTimeMax <= 229))
                {
                    expValue = 78;
                }
                else if ((wExpTimeMax > 229) && (wExpTimeMax <= 231))
                {
                    expValue = 79;
                }
                else if ((wExpTimeMax > 231) && (wExpTimeMax <= 234))
                {
                    expValue = 80;
                }
                else if ((wExpTimeMax > 234) && (wExpTimeMax <= 236))
                {
                    expValue = 81;
                }
                else if ((wExpTimeMax > 236) && (wExpTimeMax <= 239))
                {
                    expValue = 82;
                }
                else if ((wExpTimeMax > 239) && (wExpTimeMax <= 241))
                {
                    expValue = 83;
                }
                else if ((wExpTimeMax > 241) && (wExpTimeMax <= 244))
                {
                    expValue = 84;
                }
                else if ((wExpTimeMax > 244) && (wExpTimeMax <= 246))
                {
                    expValue = 85;
                }
                else if ((wExpTimeMax > 246) && (wExpTimeMax <= 249))
                {
                    expValue = 86;
                }
                else if ((wExpTimeMax > 249) && (wExpTimeMax <= 251))
                {
                    expValue = 87;
                }
                else if ((wExpTimeMax > 251) && (wExpTimeMax <= 254))
                {
                    expValue = 88;
                }
                else if ((wExpTimeMax > 254) && (wExpTimeMax <= 257))
                {
                    expValue = 89;
                }
                else if ((wExpTimeMax > 257) && (wExpTimeMax <= 259))
                {
                    expValue = 90;
                }
                else if ((wExpTimeMax > 259) && (wExpTimeMax <= 262))
                {
                    expValue = 91;
                }
                else if ((wExpTimeMax > 262) && (wExpTimeMax <= 264))
                {
                    expValue = 92;
                }
                else if ((wExpTimeMax > 264) && (wExpTimeMax <= 267))
                {
                    expValue = 93;
                }
                else if ((wExpTimeMax > 267) && (wExpTimeMax <= 269))
                {
                    expValue = 94;
                }
                else if ((wExpTimeMax > 269) && (wExpTimeMax <= 272))
                {
                    expValue = 95;
                }
                else if ((wExpTimeMax > 272) && (wExpTimeMax <= 274))
                {
                    expValue = 96;
                }
                else if ((wExpTimeMax > 274) && (wExpTimeMax <= 277))
                {
                    expValue = 97;
                }
                else if ((wExpTimeMax > 277) && (wExpTimeMax <= 279))
                {
                    expValue = 98;
                }
                else if ((wExpTimeMax > 279) && (wExpTimeMax <= 282))
                {
                    expValue = 99;
                }
                else if ((wExpTimeMax > 282) && (wExpTimeMax <= 285))
                {
                    // At step 100 the upper bound is 285, and 30 + 2.546 × 100 ≈ 284.6 rounds to
                    // it, so the same spacing still holds this far into the fine region.
                    expValue = 100;
                }
                else if ((wExpTimeMax > 285) && (wExpTimeMax <= 287))
                {
                    expValue = 101;
                }
                else if ((wExpTimeMax > 287) && (wExpTimeMax <= 290))
                {
                    expValue = 102;
                }
                else if ((wExpTimeMax > 290) && (wExpTimeMax <= 292))
                {
                    expValue = 103;
                }
                else if ((wExpTimeMax > 292) && (wExpTimeMax <= 295))
                {
                    expValue = 104;
                }
                else if ((wExpTimeMax > 295) && (wExpTimeMax <= 297))
                {
                    expValue = 105;
                }
                else if ((wExpTimeMax > 297) && (wExpTimeMax <= 300))
                {
                    // A value of exactly 300 stops here at step 106 because the upper bound is
                    // inclusive; 301 moves on to step 107.
                    expValue = 106;
                }
                else if ((wExpTimeMax > 300) && (wExpTimeMax <= 302))
                {
                    expValue = 107;
                }
                else if ((wExpTimeMax > 302) && (wExpTimeMax <= 305))
                {
                    expValue = 108;
                }
                else if ((wExpTimeMax > 305) && (wExpTimeMax <= 307))
                {
                    expValue = 109;
                }
                else if ((wExpTimeMax > 307) && (wExpTimeMax <= 310))
                {
                    expValue = 110;
                }
                else if ((wExpTimeMax > 310) && (wExpTimeMax <= 313))
                {
                    expValue = 111;
                }
                else if ((wExpTimeMax > 313) && (wExpTimeMax <= 315))
                {
                    expValue = 112;
                }
                else if ((wExpTimeMax > 315) && (wExpTimeMax <= 318))
                {
                    expValue = 113;
                }
                else if ((wExpTimeMax > 318) && (wExpTimeMax <= 320))
                {
                    expValue = 114;
                }
                else if ((wExpTimeMax > 320) && (wExpTimeMax <= 323))
                {
                    expValue = 115;
                }
                else if ((wExpTimeMax > 323) && (wExpTimeMax <= 325))
                {
                    expValue = 116;
                }
                else if ((wExpTimeMax > 325) && (wExpTimeMax <= 328))
                {
                    expValue = 117;
                }
                else if ((wExpTimeMax > 328) && (wExpTimeMax <= 330))
                {
                    expValue = 118;
                }
                else if ((wExpTimeMax > 330) && (wExpTimeMax <= 333))
                {
                    expValue = 119;
                }
                else if ((wExpTimeMax > 333) && (wExpTimeMax <= 335))
                {
                    expValue = 120;
                }
                else if ((wExpTimeMax > 335) && (wExpTimeMax <= 338))
                {
                    expValue = 121;
                }
                else if ((wExpTimeMax > 338) && (wExpTimeMax <= 341))
                {
                    expValue = 122;
                }
                else if ((wExpTimeMax > 341) && (wExpTimeMax <= 343))
                {
                    expValue = 123;
                }
                else if ((wExpTimeMax > 343) && (wExpTimeMax <= 346))
                {
                    expValue = 124;
                }
                else if ((wExpTimeMax > 346) && (wExpTimeMax <= 348))
                {
                    expValue = 125;
                }
                else if ((wExpTimeMax > 348) && (wExpTimeMax <= 351))
                {
                    expValue = 126;
                }
                else if ((wExpTimeMax > 351) && (wExpTimeMax <= 353))
                {
                    expValue = 127;
                }
                else if ((wExpTimeMax > 353) && (wExpTimeMax <= 356))
                {
                    expValue = 128;
                }
                else if ((wExpTimeMax > 356) && (wExpTimeMax <= 358))
                {
                    expValue = 129;
                }
                else if ((wExpTimeMax > 358) && (wExpTimeMax <= 361))
                {
                    expValue = 130;
                }
                else if ((wExpTimeMax > 361) && (wExpTimeMax <= 363))
                {
                    expValue = 131;
                }
                else if ((wExpTimeMax > 363) && (wExpTimeMax <= 366))
                {
                    expValue = 132;
                }
                else if ((wExpTimeMax > 366) && (wExpTimeMax <= 369))
                {
                    expValue = 133;
                }
                else if ((wExpTimeMax > 369) && (wExpTimeMax <= 371))
                {
                    expValue = 134;
                }
                else if ((wExpTimeMax > 371) && (wExpTimeMax <= 374))
                {
                    expValue = 135;
                }
                else if ((wExpTimeMax > 374) && (wExpTimeMax <= 376))
                {
                    expValue = 136;
                }
                else if ((wExpTimeMax > 376) && (wExpTimeMax <= 379))
                {
                    expValue = 137;
                }
                else if ((wExpTimeMax > 379) && (wExpTimeMax <= 381))
                {
                    expValue = 138;
                }
                else if ((wExpTimeMax > 381) && (wExpTimeMax <= 384))
                {
                    expValue = 139;
                }
                else if ((wExpTimeMax > 384) && (wExpTimeMax <= 386))
                {
                    expValue = 140;
                }
                else if ((wExpTimeMax > 386) && (wExpTimeMax <= 389))
                {
                    expValue = 141;
                }
                else if ((wExpTimeMax > 389) && (wExpTimeMax <= 391))
                {
                    expValue = 142;
                }
                else if ((wExpTimeMax > 391) && (wExpTimeMax <= 394))
                {
                    expValue = 143;
                }
                else if ((wExpTimeMax > 394) && (wExpTimeMax <= 397))
                {
                    expValue = 144;
                }
                else if ((wExpTimeMax > 397) && (wExpTimeMax <= 399))
                {
                    expValue = 145;
                }
                else if ((wExpTimeMax > 399) && (wExpTimeMax <= 402))
                {
                    expValue = 146;
                }
                else if ((wExpTimeMax > 402) && (wExpTimeMax <= 404))
                {
                    expValue = 147;
                }
                else if ((wExpTimeMax > 404) && (wExpTimeMax <= 407))
                {
                    expValue = 148;
                }
                else if ((wExpTimeMax > 407) && (wExpTimeMax <= 409))
                {
                    expValue = 149;
                }
                else if ((wExpTimeMax > 409) && (wExpTimeMax <= 412))
                {
                    expValue = 150;
                }
                else if ((wExpTimeMax > 412) && (wExpTimeMax <= 414))
                {
                    expValue = 151;
                }
                else if ((wExpTimeMax > 414) && (wExpTimeMax <= 417))
                {
                    // The tests run in order, so a value near 420 is compared against about 150
                    // earlier ranges before it matches. Because the ranges do not overlap,
                    // evaluation order affects only how many comparisons run, not the result.
                    expValue = 152;
                }
                else if ((wExpTimeMax > 417) && (wExpTimeMax <= 419))
                {
                    expValue = 153;
                }
                else if ((wExpTimeMax > 419) && (wExpTimeMax <= 422))
                {
                    expValue = 154;
                }
                else if ((wExpTimeMax > 422) && (wExpTimeMax <= 425))
                {
                    expValue = 155;
                }
                else if ((wExpTimeMax > 425) && (wExpTimeMax <= 427))
                {
                    expValue = 156;
                }
                else if ((wExpTimeMax > 427) && (wExpTimeMax <= 430))
                {
                    expValue = 157;
                }
                else if ((wExpTimeMax > 430) && (wExpTimeMax <= 432))
                {
                    expValue = 158;
                }
                else if ((wExpTimeMax > 432) && (wExpTimeMax <= 435))
                {
                    expValue = 159;
                }
                else if ((wExpTimeMax > 435) && (wExpTimeMax <= 437))
                {
                    expValue = 160;
                }
                else if ((wExpTimeMax > 437) && (wExpTimeMax <= 440))
                {
                    expValue = 161;
                }
                else if ((wExpTimeMax > 440) && (wExpTimeMax <= 442))
                {
                    expValue = 162;
                }
                else if ((wExpTimeMax > 442) && (wExpTimeMax <= 445))
                {
                    // Step 163 ends at 445. The first 163 steps split the 415 units from 30 to 445
                    // almost evenly, which is where the 2.546 spacing comes from.
                    expValue = 163;
                }
                else if ((wExpTimeMax > 445) && (wExpTimeMax <= 450))
                {
                    // The last fine step takes the leftover 5 units, 446 through 450, so that the
                    // fine region ends exactly at 450, where the middle region begins.
                    expValue = 164;
                }
                else if ((wExpTimeMax > 450) && (wExpTimeMax <= 491))
                {
                    // The middle region begins here: 2550 units from 450 to 3000 are split into 62
                    // steps, 165 through 226, about 41.13 units each. Most widths are 41 and a few
                    // are 42 because of rounding, such as 574 to 615 for step 168.
                    expValue = 165;
                }
                else if ((wExpTimeMax > 491) && (wExpTimeMax <= 532))
                {
                    expValue = 166;
                }
                else if ((wExpTimeMax > 532) && (wExpTimeMax <= 573))
                {
                    expValue = 167;
                }
                else if ((wExpTimeMax > 573) && (wExpTimeMax <= 615))
                {
                    expValue = 168;
                }
                else if ((wExpTimeMax > 615) && (wExpTimeMax <= 656))
                {
                    expValue = 169;
                }
                else if ((wExpTimeMax > 656) && (wExpTimeMax <= 697))
                {
                    expValue = 170;
                }
                else if ((wExpTimeMax > 697) && (wExpTimeMax <= 738))
                {
                    expValue = 171;
                }
                else if ((wExpTimeMax > 738) && (wExpTimeMax <= 779))
                {
                    expValue = 172;
                }
                else if ((wExpTimeMax > 779) && (wExpTimeMax <= 820))
                {
                    expValue = 173;
                }
                else if ((wExpTimeMax > 820) && (wExpTimeMax <= 861))
                {
                    expValue = 174;
                }
                else if ((wExpTimeMax > 861) && (wExpTimeMax <= 902))
                {
                    expValue = 175;
                }
                else if ((wExpTimeMax > 902) && (wExpTimeMax <= 944))
                {
                    expValue = 176;
                }
                else if ((wExpTimeMax > 944) && (wExpTimeMax <= 985))
                {
                    expValue = 177;
                }
                else if ((wExpTimeMax > 985) && (wExpTimeMax <= 1026))
                {
                    // Worked example: wExpTimeMax 1000 is above 985 and at most 1026, so expValue
                    // becomes 178. By formula, (1000 − 450) / 41.13 ≈ 13.4, and its whole part 13
                    // added to 165 gives the same step.
                    expValue = 178;
                }
                else if ((wExpTimeMax > 1026) && (wExpTimeMax <= 1067))
                {
                    expValue = 179;
                }
                else if ((wExpTimeMax > 1067) && (wExpTimeMax <= 1108))
                {
                    expValue = 180;
                }
                else if ((wExpTimeMax > 1108) && (wExpTimeMax <= 1149))
                {
                    expValue = 181;
                }
                else if ((wExpTimeMax > 1149) && (wExpTimeMax <= 1190))
                {
                    expValue = 182;
                }
                else if ((wExpTimeMax > 1190) && (wExpTimeMax <= 1231))
                {
                    expValue = 183;
                }
                else if ((wExpTimeMax > 1231) && (wExpTimeMax <= 1273))
                {
                    expValue = 184;
                }
                else if ((wExpTimeMax > 1273) && (wExpTimeMax <= 1314))
                {
                    expValue = 185;
                }
                else if ((wExpTimeMax > 1314) && (wExpTimeMax <= 1355))
                {
                    expValue = 186;
                }
                else if ((wExpTimeMax > 1355) && (wExpTimeMax <= 1396))
                {
                    expValue = 187;
                }
                else if ((wExpTimeMax > 1396) && (wExpTimeMax <= 1437))
                {
                    expValue = 188;
                }
                else if ((wExpTimeMax > 1437) && (wExpTimeMax <= 1478))
                {
                    expValue = 189;
                }
                else if ((wExpTimeMax > 1478) && (wExpTimeMax <= 1519))
                {
                    expValue = 190;
                }
                else if ((wExpTimeMax > 1519) && (wExpTimeMax <= 1560))
                {
                    expValue = 191;
                }
                else if ((wExpTimeMax > 1560) && (wExpTimeMax <= 1602))
                {
                    expValue = 192;
                }
                else if ((wExpTimeMax > 1602) && (wExpTimeMax <= 1643))
                {
                    expValue = 193;
                }
                else if ((wExpTimeMax > 1643) && (wExpTimeMax <= 1684))
                {
                    expValue = 194;
                }
                else if ((wExpTimeMax > 1684) && (wExpTimeMax <= 1725))
                {
                    expValue = 195;
                }
                else if ((wExpTimeMax > 1725) && (wExpTimeMax <= 1766))
                {
                    expValue = 196;
                }
                else if ((wExpTimeMax > 1766) && (wExpTimeMax <= 1807))
                {
                    expValue = 197;
                }
                else if ((wExpTimeMax > 1807) && (wExpTimeMax <= 1848))
                {
                    expValue = 198;
                }
                else if ((wExpTimeMax > 1848) && (wExpTimeMax <= 1890))
                {
                    expValue = 199;
                }
                else if ((wExpTimeMax > 1890) && (wExpTimeMax <= 1931))
                {
                    // Step 200 ends at 1931, matching 450 + 41.13 × 36 ≈ 1930.7 rounded, so the
                    // middle-region spacing stays consistent between its two ends.
                    expValue = 200;
                }
                else if ((wExpTimeMax > 1931) && (wExpTimeMax <= 1972))
                {
                    expValue = 201;
                }
                else if ((wExpTimeMax > 1972) && (wExpTimeMax <= 2013))
                {
                    expValue = 202;
                }
                else if ((wExpTimeMax > 2013) && (wExpTimeMax <= 2054))
                {
                    expValue = 203;
                }
                else if ((wExpTimeMax > 2054) && (wExpTimeMax <= 2095))
                {
                    expValue = 204;
                }
                else if ((wExpTimeMax > 2095) && (wExpTimeMax <= 2136))
                {
                    expValue = 205;
                }
                else if ((wExpTimeMax > 2136) && (wExpTimeMax <= 2177))
                {
                    expValue = 206;
                }
                else if ((wExpTimeMax > 2177) && (wExpTimeMax <= 2219))
                {
                    expValue = 207;
                }
                else if ((wExpTimeMax > 2219) && (wExpTimeMax <= 2260))
                {
                    expValue = 208;
                }
                else if ((wExpTimeMax > 2260) && (wExpTimeMax <= 2301))
                {
                    expValue = 209;
                }
                else if ((wExpTimeMax > 2301) && (wExpTimeMax <= 2342))
                {
                    expValue = 210;
                }
                else if ((wExpTimeMax > 2342) && (wExpTimeMax <= 2383))
                {
                    expValue = 211;
                }
                else if ((wExpTimeMax > 2383) && (wExpTimeMax <= 2424))
                {
                    expValue = 212;
                }
                else if ((wExpTimeMax > 2424) && (wExpTimeMax <= 2465))
                {
                    expValue = 213;
                }
                else if ((wExpTimeMax > 2465) && (wExpTimeMax <= 2506))
                {
                    expValue = 214;
                }
                else if ((wExpTimeMax > 2506) && (wExpTimeMax <= 2548))
                {
                    expValue = 215;
                }
                else if ((wExpTimeMax > 2548) && (wExpTimeMax <= 2589))
                {
                    expValue = 216;
                }
                else if ((wExpTimeMax > 2589) && (wExpTimeMax <= 2630))
                {
                    expValue = 217;
                }
                else if ((wExpTimeMax > 2630) && (wExpTimeMax <= 2671))
                {
                    expValue = 218;
                }
                else if ((wExpTimeMax > 2671) && (wExpTimeMax <= 2712))
                {
                    expValue = 219;
                }
                else if ((wExpTimeMax > 2712) && (wExpTimeMax <= 2753))
                {
                    expValue = 220;
                }
                else if ((wExpTimeMax > 2753) && (wExpTimeMax <= 2794))
                {
                    expValue = 221;
                }
                else if ((wExpTimeMax > 2794) && (wExpTimeMax <= 2835))
                {
                    expValue = 222;
                }
                else if ((wExpTimeMax > 2835) && (wExpTimeMax <= 2877))
                {
                    expValue = 223;
                }
                else if ((wExpTimeMax > 2877) && (wExpTimeMax <= 2918))
                {
                    expValue = 224;
                }
                else if ((wExpTimeMax > 2918) && (wExpTimeMax <= 2959))
                {
                    expValue = 225;
                }
                else if ((wExpTimeMax > 2959) && (wExpTimeMax <= 3000))
                {
                    // The middle region ends exactly at 3000. That upper bound is also the
                    // exclusive lower bound of the first coarse step, so 3000 itself gives 226.
                    expValue = 226;
                }
                else if ((wExpTimeMax > 3000) && (wExpTimeMax <= 3172))
                {
                    // The coarse region begins here: 5000 units from 3000 to 8000 are split into
                    // 29 steps, 227 through 255, about 172.41 units each, so each width is 172 or
                    // 173 after rounding.
                    expValue = 227;
                }
                else if ((wExpTimeMax > 3172) && (wExpTimeMax <= 3345))
                {
                    expValue = 228;
                }
                else if ((wExpTimeMax > 3345) && (wExpTimeMax <= 3517))
                {
                    expValue = 229;
                }
                else if ((wExpTimeMax > 3517) && (wExpTimeMax <= 3690))
                {
                    expValue = 230;
                }
                else if ((wExpTimeMax > 3690) && (wExpTimeMax <= 3862))
                {
                    expValue = 231;
                }
                else if ((wExpTimeMax > 3862) && (wExpTimeMax <= 4034))
                {
                    expValue = 232;
                }
                else if ((wExpTimeMax > 4034) && (wExpTimeMax <= 4207))
                {
                    expValue = 233;
                }
                else if ((wExpTimeMax > 4207) && (wExpTimeMax <= 4379))
                {
                    expValue = 234;
                }
                else if ((wExpTimeMax > 4379) && (wExpTimeMax <= 4552))
                {
                    expValue = 235;
                }
                else if ((wExpTimeMax > 4552) && (wExpTimeMax <= 4724))
                {
                    expValue = 236;
                }
                else if ((wExpTimeMax > 4724) && (wExpTimeMax <= 4897))
                {
                    expValue = 237;
                }
                else if ((wExpTimeMax > 4897) && (wExpTimeMax <= 5069))
                {
                    // Worked example: wExpTimeMax 5000 is above 4897 and at most 5069, so expValue
                    // becomes 238. By formula, (5000 − 3000) / 172.41 ≈ 11.6, and its whole part
                    // 11 added to 227 gives the same step.
                    expValue = 238;
                }
                else if ((wExpTimeMax > 5069) && (wExpTimeMax <= 5241))
                {
                    expValue = 239;
                }
                else if ((wExpTimeMax > 5241) && (wExpTimeMax <= 5414))
                {
                    expValue = 240;
                }
                else if ((wExpTimeMax > 5414) && (wExpTimeMax <= 5586))
                {
                    expValue = 241;
                }
                else if ((wExpTimeMax > 5586) && (wExpTimeMax <= 5759))
                {
                    expValue = 242;
                }
                else if ((wExpTimeMax > 5759) && (wExpTimeMax <= 5931))
                {
                    expValue = 243;
                }
                else if ((wExpTimeMax > 5931) && (wExpTimeMax <= 6103))
                {
                    expValue = 244;
                }
                else if ((wExpTimeMax > 6103) && (wExpTimeMax <= 6276))
                {
                    expValue = 245;
                }
                else if ((wExpTimeMax > 6276) && (wExpTimeMax <= 6448))
                {
                    // The upper bound 6448 matches 3000 + 172.41 × 20 ≈ 6448.3 rounded, the same
                    // spacing used throughout the coarse region.
                    expValue = 246;
                }
                else if ((wExpTimeMax > 6448) && (wExpTimeMax <= 6621))
                {
                    expValue = 247;
                }
                else if ((wExpTimeMax > 6621) && (wExpTimeMax <= 6793))
                {
                    expValue = 248;
                }
                else if ((wExpTimeMax > 6793) && (wExpTimeMax <= 6966))
                {
                    expValue = 249;
                }
                else if ((wExpTimeMax > 6966) && (wExpTimeMax <= 7138))
                {
                    expValue = 250;
                }
                else if ((wExpTimeMax > 7138) && (wExpTimeMax <= 7310))
                {
                    expValue = 251;
                }
                else if ((wExpTimeMax > 7310) && (wExpTimeMax <= 7483))
                {
                    expValue = 252;
                }
                else if ((wExpTimeMax > 7483) && (wExpTimeMax <= 7655))
                {
                    expValue = 253;
                }
                else if ((wExpTimeMax > 7655) && (wExpTimeMax <= 7828))
                {
                    expValue = 254;
                }
                else if ((wExpTimeMax > 7828) && (wExpTimeMax <= 8000))
                {
                    // The top step covers 7829 through 8000 and gives the largest index, 255, so
                    // every matched result fits in a byte. No branch follows this one, so any
                    // value above 8000 leaves expValue as the caller passed it in.
                    expValue = 255;
                }
                // Success is reported once the copy and the mapping have finished. The return
                // value does not say whether wExpTimeMax fell inside a mapped range, so true alone
                // does not guarantee that expValue was assigned.
                return true;
            }
        }
    }
}
