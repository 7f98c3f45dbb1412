-- Sample source database isszmv9 (store-chain back office, version 9).
-- Loaded into its own schema; plain PostgreSQL. Business dates are relative to load time.

create table t_bd_branch_area (
  area_no varchar(6),
  area_name varchar(40),
  memo varchar(100)
);
insert into t_bd_branch_area (area_no, area_name, memo) values
  ('01', '深圳区', ''),
  ('02', '广州区', '');

create table t_bd_branch_info (
  branch_no varchar(6),
  branch_name varchar(60),
  area_no varchar(6),
  property char(1),
  branch_man varchar(20),
  branch_tel varchar(30),
  address varchar(100),
  display_flag char(1),
  memo varchar(100)
);
insert into t_bd_branch_info (branch_no, branch_name, area_no, property, branch_man, branch_tel, address, display_flag, memo) values
  ('000', '总部', '01', '0', '陈经理', '0755-86660000', '深圳市南山区科技园总部', '1', ''),
  ('101', '南山店', '01', '1', '林店长', '0755-86660101', '深圳市南山区南海大道101号', '1', ''),
  ('102', '福田店', '01', '1', '黄店长', '0755-86660102', '深圳市福田区深南大道102号', '1', ''),
  ('201', '天河店', '02', '1', '何店长', '020-86660201', '广州市天河区天河路201号', '1', '');

create table t_bd_item_cls (
  item_clsno varchar(8),
  item_clsname varchar(40),
  cls_parent varchar(8),
  display_flag char(1)
);
insert into t_bd_item_cls (item_clsno, item_clsname, cls_parent, display_flag) values
  ('01', '母婴用品', '', '1'),
  ('0101', '奶粉', '01', '1'),
  ('0102', '纸尿裤', '01', '1'),
  ('02', '日用百货', '', '1');

create table t_bd_item_brand (
  item_brand varchar(8),
  item_brandname varchar(40),
  display_flag char(1)
);
insert into t_bd_item_brand (item_brand, item_brandname, display_flag) values
  ('B01', '贝乐', '1'),
  ('B03', '小海豚', '1');

create table t_bd_item_info (
  item_no varchar(20),
  item_subno varchar(20),
  item_name varchar(60),
  item_clsno varchar(8),
  item_brand varchar(8),
  unit_no varchar(10),
  item_size varchar(20),
  combine_sta char(1),
  price numeric(16,
  4),
  sale_price numeric(16,
  4),
  vip_price numeric(16,
  4),
  status char(1),
  build_date timestamp,
  memo varchar(100)
);
insert into t_bd_item_info (item_no, item_subno, item_name, item_clsno, item_brand, unit_no, item_size, combine_sta, price, sale_price, vip_price, status, build_date, memo) values
  ('005050024', '6901234500241', '婴儿配方奶粉1段', '0101', 'B01', '罐', '900g', '0', 168, 228, 218, '1', localtimestamp(0) - interval '400 days', ''),
  ('005050025', '6901234500258', '婴儿配方奶粉2段', '0101', 'B01', '罐', '900g', '0', 172, 238, 226, '1', localtimestamp(0) - interval '400 days', ''),
  ('006010001', '6901234600017', '超薄纸尿裤M码', '0102', 'B02', '包', 'M52片', '0', 65, 99, 95, '1', localtimestamp(0) - interval '300 days', ''),
  ('006010002', '6901234600024', '超薄纸尿裤L码', '0102', 'B02', '包', 'L46片', '0', 65, 99, 95, '1', localtimestamp(0) - interval '300 days', ''),
  ('020300001', '6901234700014', '婴儿柔湿巾', '02', 'B02', '包', '80抽', '0', 8.5, 15, 14, '1', localtimestamp(0) - interval '200 days', ''),
  ('103020001', '6901234800011', '婴儿洗发沐浴露', '02', 'B03', '瓶', '300ml', '0', 28, 45, 42, '1', localtimestamp(0) - interval '150 days', ''),
  ('109000001', '', '婴儿洗护套装', '02', 'B03', '套', '', '1', 40, 55, 52, '1', localtimestamp(0) - interval '90 days', '组合商品');

create table t_pc_branch_price (
  branch_no varchar(6),
  item_no varchar(20),
  price numeric(16,
  4),
  sale_price numeric(16,
  4),
  vip_price numeric(16,
  4),
  modify_date timestamp
);
insert into t_pc_branch_price (branch_no, item_no, price, sale_price, vip_price, modify_date) values
  ('101', '005050024', 170, 229, 219, localtimestamp(0) - interval '30 days'),
  ('101', '103020001', 28, 45, 42, localtimestamp(0) - interval '30 days'),
  ('102', '006010001', 65, 99, 95, localtimestamp(0) - interval '10 days'),
  ('201', '006010002', 66, 99, 95, localtimestamp(0) - interval '10 days');

create table t_bd_item_barcode (
  item_no varchar(20),
  item_barcode varchar(20),
  memo varchar(100)
);
insert into t_bd_item_barcode (item_no, item_barcode, memo) values
  ('103020001', '6901234800012', '赠品装条码'),
  ('006010002', '6901234600025', '旧包装条码');

create table t_bd_item_combsplit (
  comb_item_no varchar(20),
  item_no varchar(20),
  item_qty numeric(16,
  4),
  memo varchar(100)
);
insert into t_bd_item_combsplit (comb_item_no, item_no, item_qty, memo) values
  ('109000001', '103020001', 1, ''),
  ('109000001', '020300001', 2, '');

create table t_sys_operator (
  oper_id varchar(10),
  oper_name varchar(20),
  oper_pw varchar(40),
  branch_no varchar(6),
  oper_type varchar(4),
  oper_status char(1),
  memo varchar(100)
);
insert into t_sys_operator (oper_id, oper_name, oper_pw, branch_no, oper_type, oper_status, memo) values
  ('1001', '系统管理员', '', '000', '0', '1', ''),
  ('1011', '郑收银', '', '101', '2', '1', ''),
  ('1021', '冯收银', '', '102', '2', '1', ''),
  ('2011', '许收银', '', '201', '2', '0', '已停用');

create table t_sys_data_grant (
  oper_id varchar(10),
  grant_type char(1),
  grant_code varchar(20)
);

create table t_sys_oper_data_grant (
  oper_id varchar(10),
  item_no varchar(20),
  grant_flag char(1)
);
insert into t_sys_oper_data_grant (oper_id, item_no, grant_flag) values
  ('1011', '005050024', '1'),
  ('1011', '103020001', '1'),
  ('1021', '006010001', '1');

create table t_sys_system (
  sys_var_id varchar(30),
  sys_var_value varchar(100),
  branch_no varchar(6),
  sys_var_name varchar(60)
);
insert into t_sys_system (sys_var_id, sys_var_value, branch_no, sys_var_name) values
  ('database_version', 'V9 20190801', '000', '数据库版本'),
  ('use_Pub_PromIF', '0', '000', '是否启用通用促销接口'),
  ('sflow_pointer', '3', '000', '销售流水指针'),
  ('sys_company', '深圳小海豚母婴', '000', '企业名称'),
  ('pos_round_way', '0', '000', '收银抹零方式');

create table t_bd_base_code (
  type_no varchar(4),
  code_id varchar(20),
  code_name varchar(60),
  size_group_id varchar(10)
);

create table t_rm_vip_type (
  type_id varchar(4),
  type_name varchar(30),
  discount numeric(6,
  2),
  acc_rate numeric(8,
  2),
  memo varchar(100)
);
insert into t_rm_vip_type (type_id, type_name, discount, acc_rate, memo) values
  ('01', '银卡会员', 98, 1, ''),
  ('02', '金卡会员', 95, 1.5, ''),
  ('03', '钻石会员', 90, 2, '');

create table t_rm_vip_info (
  card_id varchar(20),
  card_type varchar(4),
  vip_name varchar(30),
  vip_sex char(1),
  mobile varchar(20),
  birthday timestamp,
  branch_no varchar(6),
  acc_num numeric(16,
  2),
  residual_amt numeric(16,
  2),
  card_status char(1),
  oper_date timestamp,
  memo varchar(100)
);
insert into t_rm_vip_info (card_id, card_type, vip_name, vip_sex, mobile, birthday, branch_no, acc_num, residual_amt, card_status, oper_date, memo) values
  ('Z90001', '02', '陈静', '0', '13900000001', timestamp '1991-05-08', '101', 520, 800, '1', localtimestamp(0) - interval '300 days', ''),
  ('Z90002', '01', '刘洋', '1', '13900000002', timestamp '1987-09-17', '102', 60, 150, '1', localtimestamp(0) - interval '120 days', ''),
  ('Z90003', '03', '杨雪', '0', '13900000003', timestamp '1993-01-25', '101', 1500, 2000, '1', localtimestamp(0) - interval '60 days', ''),
  ('Z90004', '01', '黄磊', '1', '13900000004', null, '201', 0, 0, '1', localtimestamp(0) - interval '10 days', '');

create table t_rm_vip_motherhood_identity (
  card_id varchar(20),
  baby_name varchar(30),
  baby_sex char(1),
  baby_birth timestamp
);

create table t_rm_vip_reference (
  branch_no varchar(6),
  item_clsno varchar(8),
  acc_rate numeric(8,
  2)
);

create table t_rm_vip_set (
  set_id varchar(10),
  set_name varchar(40),
  set_value varchar(60)
);

create table t_rm_vip_area_group (
  group_no varchar(6),
  group_name varchar(40),
  branch_no varchar(6)
);

create table t_sys_saving_grant (
  branch_no varchar(6),
  grant_flag char(1)
);

create table t_rm_vip_saveset (
  set_no varchar(10),
  save_amt numeric(16,
  2),
  give_amt numeric(16,
  2),
  begin_date timestamp,
  end_date timestamp
);

create table t_rm_vip_item (
  item_no varchar(20),
  acc_num numeric(16,
  2),
  card_type varchar(4)
);

create table t_rm_vip_itemlist (
  flow_id integer,
  card_id varchar(20),
  item_no varchar(20),
  qty numeric(16,
  4),
  oper_date timestamp
);

create table t_rm_tend_vip_info (
  card_id varchar(20),
  item_no varchar(20),
  sale_price numeric(16,
  4),
  limit_qty numeric(16,
  4),
  real_qty numeric(16,
  4),
  begin_date timestamp,
  real_operdate timestamp,
  branch_no varchar(6),
  memo varchar(100)
);
insert into t_rm_tend_vip_info (card_id, item_no, sale_price, limit_qty, real_qty, begin_date, real_operdate, branch_no, memo) values
  ('Z90001', '005050024', 219, 10, 3, localtimestamp(0) - interval '60 days', localtimestamp(0) + interval '30 days', '101', '奶粉10罐计次'),
  ('Z90002', '006010001', 95, 5, 1, localtimestamp(0) - interval '30 days', localtimestamp(0) + interval '90 days', '102', '纸尿裤5包计次'),
  ('Z90003', '005050024', 219, 6, 6, localtimestamp(0) - interval '40 days', localtimestamp(0) + interval '10 days', '101', '已用完'),
  ('Z90003', '103020001', 42, 4, 1, localtimestamp(0) - interval '200 days', localtimestamp(0) - interval '10 days', '101', '已过期');

create table t_rm_vip_good (
  good_no varchar(20),
  good_name varchar(40),
  acc_num numeric(16,
  2),
  begin_date timestamp,
  end_date timestamp
);

create table t_rm_plan_master (
  plan_no varchar(20),
  plan_name varchar(60),
  begin_date timestamp,
  end_date timestamp,
  rule_no varchar(10),
  range_flag char(1),
  approve_flag char(1),
  oper_id varchar(10),
  oper_date timestamp,
  week_flag varchar(7)
);
insert into t_rm_plan_master (plan_no, plan_name, begin_date, end_date, rule_no, range_flag, approve_flag, oper_id, oper_date, week_flag) values
  ('Z9PS0001', '春季奶粉特价(已结束)', localtimestamp(0) - interval '120 days', localtimestamp(0) - interval '60 days', 'PS', '1', '1', '1001', localtimestamp(0) - interval '125 days', '1111111'),
  ('Z9PS0002', '纸尿裤限时特价', localtimestamp(0) - interval '10 days', localtimestamp(0) + interval '20 days', 'PS', '1', '1', '1001', localtimestamp(0) - interval '12 days', '1111111'),
  ('Z9PG0003', '满额赠湿巾', localtimestamp(0) - interval '1 days', localtimestamp(0) + interval '60 days', 'PG', '2', '1', '1001', localtimestamp(0) - interval '2 days', '0000011');

create table t_rm_plan_detail (
  plan_no varchar(20),
  row_id integer,
  rule_para varchar(20),
  rule_val varchar(60),
  item_no varchar(20),
  price numeric(16,
  4)
);
insert into t_rm_plan_detail (plan_no, row_id, rule_para, rule_val, item_no, price) values
  ('Z9PS0001', 1, 'PRICE', '198', '005050024', 198),
  ('Z9PS0001', 2, 'PRICE', '208', '005050025', 208),
  ('Z9PS0002', 1, 'PRICE', '89', '006010001', 89),
  ('Z9PS0002', 2, 'PRICE', '89', '006010002', 89),
  ('Z9PG0003', 1, 'AMOUNT', '300', null, 300),
  ('Z9PG0003', 2, 'GIFT', '1', '020300001', 0);

create table t_rm_plan_branch (
  plan_no varchar(20),
  branch_no varchar(6)
);
insert into t_rm_plan_branch (plan_no, branch_no) values
  ('Z9PS0001', '101'),
  ('Z9PS0002', '101'),
  ('Z9PS0002', '102'),
  ('Z9PG0003', '101'),
  ('Z9PG0003', '102');

create table t_rm_plan_flow (
  id integer,
  plan_no varchar(20),
  plan_name varchar(60),
  item_no varchar(20),
  begin_date timestamp,
  end_date timestamp,
  price numeric(16,
  4),
  limit_qty numeric(16,
  4),
  limit_vip numeric(16,
  4)
);
insert into t_rm_plan_flow (id, plan_no, plan_name, item_no, begin_date, end_date, price, limit_qty, limit_vip) values
  (1, 'Z9PS0001', '春季奶粉特价(已结束)', '005050024', localtimestamp(0) - interval '120 days', localtimestamp(0) - interval '60 days', 198, 0, 0),
  (2, 'Z9PS0002', '纸尿裤限时特价', '006010001', localtimestamp(0) - interval '10 days', localtimestamp(0) + interval '20 days', 89, 10, 5),
  (3, 'Z9PS0002', '纸尿裤限时特价', '006010002', localtimestamp(0) - interval '10 days', localtimestamp(0) + interval '20 days', 89, 10, 5),
  (4, 'Z9PG0003', '满额赠湿巾', '020300001', localtimestamp(0) - interval '1 days', localtimestamp(0) + interval '60 days', 0, 1, 1);

create table t_im_branch_stock (
  branch_no varchar(6),
  item_no varchar(20),
  stock_qty numeric(16,
  4),
  cost_price numeric(16,
  4),
  cost_amt numeric(16,
  4),
  last_inprice numeric(16,
  4),
  oper_date timestamp
);
insert into t_im_branch_stock (branch_no, item_no, stock_qty, cost_price, cost_amt, last_inprice, oper_date) values
  ('101', '005050024', 18, 170, 3060, 170, localtimestamp(0) - interval '5 days'),
  ('101', '103020001', 40, 28, 1120, 28, localtimestamp(0) - interval '5 days'),
  ('102', '006010001', 60, 65, 3900, 65, localtimestamp(0) - interval '5 days'),
  ('201', '006010002', 35, 66, 2310, 66, localtimestamp(0) - interval '5 days');

create table t_im_flow (
  flow_id integer generated by default as identity,
  branch_no varchar(6),
  item_no varchar(20),
  sheet_no varchar(20),
  trans_no varchar(4),
  db_no char(1),
  oper_date timestamp,
  qty numeric(16,
  4),
  cost_price numeric(16,
  4),
  amt numeric(16,
  4),
  memo varchar(100)
);

create table t_rm_saleflow (
  com_no integer,
  flow_no varchar(20),
  flow_id integer,
  item_no varchar(20),
  sale_price numeric(16,
  4),
  sale_qty numeric(16,
  4),
  sale_money numeric(16,
  4),
  sell_way char(1),
  oper_id varchar(10),
  vip_no varchar(20),
  branch_no varchar(6),
  oper_date timestamp
);
insert into t_rm_saleflow (com_no, flow_no, flow_id, item_no, sale_price, sale_qty, sale_money, sell_way, oper_id, vip_no, branch_no, oper_date) values
  (1, '1010100001', 1, '005050024', 229, 2, 458, 'A', '1011', 'Z90001', '101', localtimestamp(0) - interval '5 days'),
  (2, '1020100001', 1, '006010001', 99, 1, 99, 'A', '1021', 'Z90002', '102', localtimestamp(0) - interval '5 days'),
  (3, '1020100002', 1, '103020001', 45, 1, 45, 'A', '1021', null, '102', localtimestamp(0) - interval '1 days');

create table t_rm_payflow (
  com_no integer,
  flow_no varchar(20),
  flow_id integer,
  pay_way varchar(4),
  pay_id numeric(18,
  0),
  pay_amount numeric(16,
  2),
  sale_amount numeric(16,
  2),
  card_no varchar(20),
  oper_id varchar(10),
  branch_no varchar(6),
  oper_date timestamp
);
insert into t_rm_payflow (com_no, flow_no, flow_id, pay_way, pay_id, pay_amount, sale_amount, card_no, oper_id, branch_no, oper_date) values
  (1, '1010100001', 1, 'SAV', 803, 300, 458, 'Z90001', '1011', '101', localtimestamp(0) - interval '5 days'),
  (2, '1010100001', 2, 'RMB', 0, 158, 458, null, '1011', '101', localtimestamp(0) - interval '5 days'),
  (3, '1020100001', 1, 'ZFB', 0, 99, 99, null, '1021', '102', localtimestamp(0) - interval '5 days'),
  (4, '1020100002', 1, 'RMB', 0, 45, 45, null, '1021', '102', localtimestamp(0) - interval '1 days');

create table t_rm_pos_account (
  flow_id integer,
  branch_no varchar(6),
  pos_id varchar(8),
  oper_id varchar(10),
  oper_date timestamp,
  sale_amt numeric(16,
  2),
  memo varchar(100)
);

create table t_rm_casher_daysum_giv (
  oper_date timestamp,
  branch_no varchar(6),
  oper_id varchar(10),
  giv_qty numeric(16,
  4),
  giv_amt numeric(16,
  2)
);

create table t_rm_vip_acclist (
  flow_id integer,
  card_id varchar(20),
  ope_date timestamp,
  branch_no varchar(6),
  acc_type char(1),
  acc_num numeric(16,
  2),
  sale_amt numeric(16,
  2),
  oper_id varchar(10),
  memo varchar(100)
);
insert into t_rm_vip_acclist (flow_id, card_id, ope_date, branch_no, acc_type, acc_num, sale_amt, oper_id, memo) values
  (901, 'Z90001', localtimestamp(0) - interval '90 days', '101', '1', 300, 300, '1011', '消费积分'),
  (902, 'Z90003', localtimestamp(0) - interval '90 days', '101', '1', 1200, 1200, '1011', '消费积分'),
  (903, 'Z90001', localtimestamp(0) - interval '5 days', '101', '1', 220, 458, '1011', '消费积分'),
  (904, 'Z90002', localtimestamp(0) - interval '5 days', '102', '1', 60, 99, '1021', '消费积分');

create table t_rm_vip_good_flow (
  flow_no varchar(20),
  card_id varchar(20),
  good_no varchar(20),
  qty numeric(16,
  4),
  acc_num numeric(16,
  2),
  branch_no varchar(6),
  oper_date timestamp
);

create table t_rm_vip_savelist (
  flow_id integer,
  card_id varchar(20),
  ope_date timestamp,
  branch_no varchar(6),
  oper_type char(1),
  consum_amt numeric(16,
  2),
  give_amt numeric(16,
  2),
  residual_amt numeric(16,
  2),
  oper_id varchar(10),
  memo varchar(100)
);
insert into t_rm_vip_savelist (flow_id, card_id, ope_date, branch_no, oper_type, consum_amt, give_amt, residual_amt, oper_id, memo) values
  (801, 'Z90001', localtimestamp(0) - interval '90 days', '101', '1', 1000, 100, 1100, '1011', '储值充值'),
  (802, 'Z90003', localtimestamp(0) - interval '90 days', '101', '1', 2000, 200, 2200, '1011', '储值充值'),
  (803, 'Z90001', localtimestamp(0) - interval '5 days', '101', '2', -300, 0, 800, '1011', '储值消费'),
  (804, 'Z90002', localtimestamp(0) - interval '5 days', '102', '1', 150, 0, 150, '1021', '储值充值');

create table t_pm_sheet_master (
  sheet_no varchar(20),
  trans_no varchar(4),
  branch_no varchar(6),
  d_branch_no varchar(6),
  supcust_no varchar(10),
  sheet_amt numeric(16,
  4),
  approve_flag char(1),
  oper_id varchar(10),
  oper_date timestamp,
  memo varchar(100)
);
insert into t_pm_sheet_master (sheet_no, trans_no, branch_no, d_branch_no, supcust_no, sheet_amt, approve_flag, oper_id, oper_date, memo) values
  ('PI101000001', 'PI', '101', '101', 'S101', 4180, '1', '1001', localtimestamp(0) - interval '5 days', '南山店到货'),
  ('PI102000001', 'PI', '102', '102', 'S102', 3900, '1', '1001', localtimestamp(0) - interval '5 days', '福田店到货'),
  ('PO000000011', 'PO', '000', '201', 'S101', 2310, '1', '1001', localtimestamp(0) - interval '90 days', '天河店补货订单');

create table t_pm_sheet_detail (
  flow_id integer,
  sheet_no varchar(20),
  item_no varchar(20),
  real_qty numeric(16,
  4),
  valid_price numeric(16,
  4),
  sub_amt numeric(16,
  4),
  memo varchar(100)
);
insert into t_pm_sheet_detail (flow_id, sheet_no, item_no, real_qty, valid_price, sub_amt, memo) values
  (1, 'PI101000001', '005050024', 18, 170, 3060, ''),
  (2, 'PI101000001', '103020001', 40, 28, 1120, ''),
  (3, 'PI102000001', '006010001', 60, 65, 3900, ''),
  (4, 'PO000000011', '006010002', 35, 66, 2310, '');
