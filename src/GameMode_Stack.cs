/*
 * Runs the stacking mode. Each landed block becomes the base for a new block, which spawns above
 * it and to the left and then slides right to the bottle's column. The slide speed comes from
 * digit-string patterns. Setup puts the bottle on a fixed first block, spawns the first moving
 * block and loads a random pattern. After that, each score freezes the current block where it
 * stopped and spawns the next one 5.48 units higher, and a coroutine starts its slide after a
 * short delay. m_currentStackIdx counts blocks and gates camera movement.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class GameMode_Stack : GameMode {
    [SerializeField] private int m_stackMode_midBlocks;
    [SerializeField] private int m_currentPatternIndex;
    private bool m_patternToInverse;
    /// <summary>
    /// Digits of the chosen pattern code; each digit is an index into m_tuningPatterns.
    /// </summary>
    [SerializeField] private List<int>  m_currentPatternBlocks = new List<int>();
    [SerializeField] GameObject m_blockObject;

    [Space]
    [SerializeField] StackMode_PatternStruct[] m_tuningPatterns;
    [SerializeField] string[] m_tuningPatternCodes;

    /// <summary>
    /// Set to 1 for the first moving block and raised by one per score; each new block's
    /// currentNumber gets this value.
    /// </summary>
    [HideInInspector] public int m_currentStackIdx;
    bool m_isInit;

    public override void Gamescene_SetupLevel(){
        // Registers the block prefab with the object pool only once, before any
        // SpawnRegisteredObject call looks it up by name.
        if(!m_isInit){
            ZSingleton<ZObjectMgr>.Instance.RegisterNewObject(m_blockObject);
            m_isInit = true;
        }

        GameScene m_getGameScene = GameScene.instance;
        WaterBottle m_getWaterbottle = WaterBottle.Instance;

        Camera.main.backgroundColor = m_getGameScene.getHexColor("72c6ff");
        m_getWaterbottle.transform.position = new Vector3(4.1f,-9.38f,-3.69f);
        m_getWaterbottle.transform.localEulerAngles = Vector3.zero;
        m_getWaterbottle.Reset();
        m_getWaterbottle.SetGravity(8);
        m_currentStackIdx = -1;


        m_getGameScene.currentScore = 0;
        m_getGameScene.currentLevel = 0;
        m_getGameScene.m_bottleCollider.size = new Vector2(1.77f,0.61f);
        m_getGameScene.m_bottleSideCollider.size = new Vector2(2.41f,2.56f);


        GameModesController.Instance.m_parallaxObj.gameObject.SetActive(false);

        // The first block and the bottle's position are set up first. A fresh pattern is then
        // loaded so later TweenTargetBlock calls read valid indices.
        CreateNewBlock(false);
        normalizeBlocksTuning(true);
        base.Gamescene_SetupLevel();
    }



    void normalizeBlocksTuning(bool _toNormalize = false){
        if(_toNormalize){
            // Rolls of 51 to 99 (49 of 100) make the pattern walk backwards.
            m_patternToInverse = UnityEngine.Random.Range(0,100)>50?true:false;
            m_currentPatternBlocks.Clear(); 
            char _getCodeChar;
            string _getCode = m_tuningPatternCodes[Random.Range(0,m_tuningPatternCodes.Length)];
            for (int i = 0; i < _getCode.Length; i++){
                _getCodeChar = _getCode[i];
                // Each character must be a digit, or int.Parse throws. Each digit must also be
                // below m_tuningPatterns.Length.
                m_currentPatternBlocks.Add(int.Parse(_getCodeChar.ToString()));
            }
            m_currentPatternIndex = Random.Range(0,m_currentPatternBlocks.Count);
        }
        // Integer Random.Range excludes its max, so this gives 3 mid-speed blocks when the roll is
        // above 30 (69 of 100) and 1 otherwise. Called with false, only this count is rerolled and
        // the pattern is kept.
        m_stackMode_midBlocks = Random.Range(0,100)>30?Random.Range(3,4):Random.Range(1,2);
    }


    public void TweenTargetBlock() {
        GameScene m_getGameScene = GameScene.instance;
        m_stackMode_midBlocks--;
        StackMode_BlockSpeed _setSpeed = m_tuningPatterns[m_currentPatternBlocks[m_currentPatternIndex]].MidSpeed;

        if(m_getGameScene.currentScore == 0){
            // The first block of a run ignores the pattern and casts 0 or 2 to a speed.
            _setSpeed =  (StackMode_BlockSpeed)(UnityEngine.Random.Range(0,100)>50?0:2);
        }

        // Once the mid blocks run out, this block uses the entry's end speed and the index steps
        // one place with wrap-around. For example, index 0 stepping backwards through 4 digits
        // gives Repeat(-1, 4) = 3.
        if(m_stackMode_midBlocks < 1){   
            _setSpeed = m_tuningPatterns[m_currentPatternBlocks[m_currentPatternIndex]].EndSpeed;
            m_currentPatternIndex = (int)Mathf.Repeat(m_currentPatternIndex + (m_patternToInverse?-1:1),m_currentPatternBlocks.Count);
            normalizeBlocksTuning(false);
        }

        float _setTime = 0;
        switch(_setSpeed) {
            case StackMode_BlockSpeed.Normal:   _setTime = Random.Range(1.335f,1.425f) ;break;
            case StackMode_BlockSpeed.Fast :    _setTime = Random.Range(0.89f,0.97f)    ;break;
            case StackMode_BlockSpeed.Slow :    _setTime = Random.Range(2f,2.1f)    ;break;
        }

        // Lerp clamps its factor, so at most 0.1 s is taken off. Score 6 removes 0.04 s; score 15
        // or more removes the full 0.1 s.
        _setTime -= Mathf.Lerp(0,0.1f,GameScene.instance.currentScore/15f);

        // Cancels any running tween on the block so two moves never overlap. The slide ends at x
        // 4.1, the bottle's column from setup.
        LeanTween.cancel(m_getGameScene.m_targetPlatform);
        LeanTween.moveX(m_getGameScene.m_targetPlatform, 4.1f, _setTime).setEase(LeanTweenType.linear);
        m_getGameScene.m_targetPlatform.GetComponent<StackBlockObj>().InitiateMesh((int)_setSpeed);

        ZSingleton<ZAudioMgr>.Instance.PlaySFX( _setSpeed == StackMode_BlockSpeed.Fast?AudioClips.fastJump:AudioClips.stackJump,1);
    }

    public override void GameScene_UpdateCamera(){
        // Pins the camera to x -1.8 and y 3.5 while keeping its z. The floor then follows the
        // camera's x.
        Vector3 m_getCamPos = new Vector3(-1.8f , 0 , Camera.main.transform.localPosition.z);
            m_getCamPos.y += 3.5f;
        Camera.main.transform.localPosition =  m_getCamPos;

        Vector3 m_getFloorPos = GameScene.instance.m_objectFloorObject.transform.position;
            m_getFloorPos.x = Camera.main.transform.position.x;
        GameScene.instance.m_objectFloorObject.transform.position = m_getFloorPos;

        base.GameScene_UpdateCamera();
    }


    public void CreateNewBlock(bool _isNext) {    
        GameScene m_getGameScene = GameScene.instance;
        WaterBottle m_getWaterBottle = WaterBottle.Instance;

        
        float _setBaseYpos = -10.3f;
        float _setOffset = 5.48f;
        
        // Next blocks build from the current target's position; the first block builds from the
        // bottle's position.
        Vector3 _setBlockYpos = _isNext?m_getGameScene.m_targetPlatform.transform.position : WaterBottle.Instance.transform.position;
        Vector3 _setNormalYpos = _setBlockYpos;

        // String-based StopCoroutine stops only coroutines started by name, which is how
        // simulateMoveTween is started here.
        StopCoroutine("simulateMoveTween");
        if(_isNext) {
            StartCoroutine("simulateMoveTween");
            m_currentStackIdx++;
            _setBlockYpos.y += _setOffset;
        }else{
            // For the first block, the fixed base block sits at y -10.3 under the bottle and the
            // moving block at -10.3 + 5.48 = -4.82. The bottle is lifted 4.26 above its own
            // position, from -9.38 to -5.12 after setup.
            m_currentStackIdx = 1;
            _setBlockYpos.y = _setBaseYpos + _setOffset;
            _setNormalYpos.y += 4.26f;
            m_getWaterBottle.transform.position = _setNormalYpos;

            GameObject _getInitBlock = ZSingleton<ZObjectMgr>.Instance.SpawnRegisteredObject(m_blockObject.name, new Vector3(m_getWaterBottle.transform.position.x, _setBaseYpos,_setBlockYpos.z));
                _getInitBlock.GetComponent<StackBlockObj>().InitiateMesh(Random.Range(0,3));
                _getInitBlock.tag = "Die";
        }
        // Every new block starts 24.5 units left of its source x, e.g. at -20.4 when the previous
        // block stopped at 4.1.
        _setBlockYpos.x -= 24.5f;

        if(m_getGameScene.m_targetPlatform !=  null){
            LeanTween.cancel(m_getGameScene.m_targetPlatform);
        }
      
        m_getGameScene.m_targetPlatform = ZSingleton<ZObjectMgr>.Instance.SpawnRegisteredObject(m_blockObject.name, new Vector3(_setBlockYpos.x,_setBlockYpos.y,_setBlockYpos.z));
        m_getGameScene.m_targetPlatform.GetComponent<PlatformObject>().currentNumber = m_currentStackIdx;
        m_getGameScene.m_targetPlatform.tag = "Die";
    }


    IEnumerator simulateMoveTween(){
        // Delay before the slide starts: 0 to 0.15 s from score 10 upward, otherwise 0.1 to 0.35
        // s. At score 0 only one frame passes.
        float _setTime = GameScene.instance.currentScore >= 10 ?Random.Range(0,0.15f):Random.Range(0.1f,0.35f);

        if(GameScene.instance.currentScore == 0){
            yield return new WaitForEndOfFrame();
        }else{
            yield return new WaitForSeconds(_setTime);
        }

        TweenTargetBlock();
    }

    public override void Gamescene_Score(int _score) {
        GameScene m_getGameScene = GameScene.instance;

        // Puts the game in IDLE and stops the landed block so it stays where the bottle hit it,
        // then builds the next block above it.
        m_getGameScene.m_eState = GAME_STATE.IDLE;
        LeanTween.cancel(m_getGameScene.m_targetPlatform);
        CreateNewBlock(true);
        base.Gamescene_Score(_score);
    }   


    public override void Gamescene_MoveCamera(Vector3 _getBottlePos) {
        // The camera follows only after the first score, rising to 10 above the bottle over 0.5 s.
        if(m_currentStackIdx > 1 ){
            LeanTween.moveY(Camera.main.gameObject, _getBottlePos.y + 10f,0.5f).setEase(LeanTweenType.easeOutSine);
        }
        base.Gamescene_MoveCamera(_getBottlePos);
    }


    // set the camera's z-postion and orthogonal size after the failure screen appears for visible rewards buttons
    public override PreviewCamSettings GameScene_SetupPreviewCamera() {
        return new PreviewCamSettings(new Vector3(-1.8f,-16.4f,-38),26.24f);
    }


}
