// Stand-in for the event argument classes and handler delegates of the KoDraw ActiveX canvas
// (AxKoDrawLib._DKoDrawEvents_*), which can't be had. Fields are the ones the handlers read.
namespace AxKoDrawLib
{
    public class _DKoDrawEvents_OnAddCalcEntityEvent
    {
        public string sContent;
        public _DKoDrawEvents_OnAddCalcEntityEvent(string sContent) { this.sContent = sContent; }
    }

    public class _DKoDrawEvents_OnCalcEntityChangedEvent
    {
        /// <summary>1-based index of the measurement since the last reset.</summary>
        public int nCalcIndex;
        /// <summary>3: the measurement was removed (delete, undo of its drawing); 4: it came back (undo, redo).</summary>
        public int nChangeType;
        public _DKoDrawEvents_OnCalcEntityChangedEvent(int nCalcIndex, int nChangeType)
        {
            this.nCalcIndex = nCalcIndex;
            this.nChangeType = nChangeType;
        }
    }

    public class _DKoDrawEvents_OnCalcResultEvent
    {
        public int type;
        public int result;
        public _DKoDrawEvents_OnCalcResultEvent(int type, int result) { this.type = type; this.result = result; }
    }

    public class _DKoDrawEvents_OnCanvasMovingEvent
    {
        public int offset_x;
        public int offset_y;
        public _DKoDrawEvents_OnCanvasMovingEvent(int offset_x, int offset_y) { this.offset_x = offset_x; this.offset_y = offset_y; }
    }

    public class _DKoDrawEvents_OnCreateDemarcateEvent
    {
        /// <summary>Length of the calibration line in picture pixels.</summary>
        public int screen_length;
        public _DKoDrawEvents_OnCreateDemarcateEvent(int screen_length) { this.screen_length = screen_length; }
    }

    public class _DKoDrawEvents_OnDemarcateChangedEvent
    {
        public int screen_length;
        public _DKoDrawEvents_OnDemarcateChangedEvent(int screen_length) { this.screen_length = screen_length; }
    }

    public class _DKoDrawEvents_OnRButtonUPEvent
    {
        public int entityId;
        public int entityType;
        public _DKoDrawEvents_OnRButtonUPEvent(int entityId, int entityType) { this.entityId = entityId; this.entityType = entityType; }
    }

    public class _DKoDrawEvents_OnShowTextEditEvent
    {
        public int bShow;
        public int bEdit;
        /// <summary>Click position in screen coordinates.</summary>
        public int x;
        public int y;
        /// <summary>Position of the edited text in canvas client coordinates.</summary>
        public int editX;
        public int editY;
        public int nEntityId;
        public string orgText;
        public int textColor;
    }

    public class _DKoDrawEvents_OnZoomChangedEvent
    {
        public int nZoom;
        public _DKoDrawEvents_OnZoomChangedEvent(int nZoom) { this.nZoom = nZoom; }
    }

    public class _DKoDrawEvents_OnBeginCaptureEvent { }

    public class _DKoDrawEvents_OnFinishedCaptureEvent { }

    public class _DKoDrawEvents_OnLButtonDownEvent { }

    public delegate void _DKoDrawEvents_OnAddCalcEntityEventHandler(object sender, _DKoDrawEvents_OnAddCalcEntityEvent e);
    public delegate void _DKoDrawEvents_OnCalcEntityChangedEventHandler(object sender, _DKoDrawEvents_OnCalcEntityChangedEvent e);
    public delegate void _DKoDrawEvents_OnCalcResultEventHandler(object sender, _DKoDrawEvents_OnCalcResultEvent e);
    public delegate void _DKoDrawEvents_OnCanvasMovingEventHandler(object sender, _DKoDrawEvents_OnCanvasMovingEvent e);
    public delegate void _DKoDrawEvents_OnCreateDemarcateEventHandler(object sender, _DKoDrawEvents_OnCreateDemarcateEvent e);
    public delegate void _DKoDrawEvents_OnDemarcateChangedEventHandler(object sender, _DKoDrawEvents_OnDemarcateChangedEvent e);
    public delegate void _DKoDrawEvents_OnRButtonUPEventHandler(object sender, _DKoDrawEvents_OnRButtonUPEvent e);
    public delegate void _DKoDrawEvents_OnShowTextEditEventHandler(object sender, _DKoDrawEvents_OnShowTextEditEvent e);
    public delegate void _DKoDrawEvents_OnZoomChangedEventHandler(object sender, _DKoDrawEvents_OnZoomChangedEvent e);
    public delegate void _DKoDrawEvents_OnBeginCaptureEventHandler(object sender, _DKoDrawEvents_OnBeginCaptureEvent e);
    public delegate void _DKoDrawEvents_OnFinishedCaptureEventHandler(object sender, _DKoDrawEvents_OnFinishedCaptureEvent e);
    public delegate void _DKoDrawEvents_OnLButtonDownEventHandler(object sender, _DKoDrawEvents_OnLButtonDownEvent e);
}
