-- Sample source database issyytv3 (store-chain back office, generation 3).
-- Loaded into its own schema; plain PostgreSQL. Business dates are relative to load time.

create table t_bd_branch_area (
  area_no varchar(6),
  area_name varchar(40),
  memo varchar(100)
);
insert into t_bd_branch_area (area_no, area_name, memo) values
  ('01', '华北区', ''),
  ('02', '华东区', '');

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
  ('000', '总部', '01', '0', '赵经理', '010-88880000', '北京市东城区总部大楼', '1', ''),
  ('001', '东城店', '01', '1', '钱店长', '010-88880001', '北京市东城区和平里大街1号', '1', ''),
  ('002', '西城店', '01', '1', '孙店长', '010-88880002', '北京市西城区阜成门外大街2号', '1', '');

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
  ('B02', '安心宝', '1');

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
  ('009000001', '', '母婴迎新礼包', '01', 'B01', '套', '', '1', 240, 320, 300, '1', localtimestamp(0) - interval '100 days', '组合商品');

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
  ('001', '005050024', 168, 228, 218, localtimestamp(0) - interval '30 days'),
  ('001', '006010001', 65, 99, 95, localtimestamp(0) - interval '30 days'),
  ('002', '005050024', 168, 226, 216, localtimestamp(0) - interval '20 days'),
  ('002', '020300001', 8.5, 15, 14, localtimestamp(0) - interval '20 days');

create table t_bd_item_barcode (
  item_no varchar(20),
  item_barcode varchar(20),
  memo varchar(100)
);
insert into t_bd_item_barcode (item_no, item_barcode, memo) values
  ('005050024', '6901234500242', '罐装副码'),
  ('006010001', '6901234600018', '旧包装条码');

create table t_bd_item_combsplit (
  comb_item_no varchar(20),
  item_no varchar(20),
  item_qty numeric(16,
  4),
  memo varchar(100)
);
insert into t_bd_item_combsplit (comb_item_no, item_no, item_qty, memo) values
  ('009000001', '005050024', 1, ''),
  ('009000001', '006010001', 1, ''),
  ('009000001', '020300001', 2, '');

create table t_bd_item_subcode (
  item_no varchar(20),
  item_subcode varchar(20),
  sub_name varchar(40),
  color_no varchar(10),
  size_no varchar(10)
);
insert into t_bd_item_subcode (item_no, item_subcode, sub_name, color_no, size_no) values
  ('006010001', '00601000101', '纸尿裤M码-蓝', 'BL', 'M'),
  ('006010001', '00601000102', '纸尿裤M码-粉', 'PK', 'M'),
  ('006010002', '00601000201', '纸尿裤L码-蓝', 'BL', 'L');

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
  ('0101', '周收银', '', '001', '2', '1', ''),
  ('0201', '吴收银', '', '002', '2', '1', '');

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
  ('0101', '005050024', '1'),
  ('0101', '006010001', '1'),
  ('0201', '020300001', '1');

create table t_sys_system (
  sys_var_id varchar(30),
  sys_var_value varchar(100),
  branch_no varchar(6),
  sys_var_name varchar(60)
);
insert into t_sys_system (sys_var_id, sys_var_value, branch_no, sys_var_name) values
  ('database_version', 'V3 20190601', '000', '数据库版本'),
  ('use_Pub_PromIF', '0', '000', '是否启用通用促销接口'),
  ('sflow_pointer', '4', '000', '销售流水指针'),
  ('sys_company', '北京贝乐母婴连锁', '000', '企业名称'),
  ('pos_round_way', '1', '000', '收银抹零方式');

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
  ('01', '普通会员', 100, 1, ''),
  ('02', '金卡会员', 95, 1.5, '');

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
  ('V30001', '01', '王芳', '0', '13800000001', timestamp '1990-03-12', '001', 120, 300, '1', localtimestamp(0) - interval '200 days', ''),
  ('V30002', '02', '李娜', '0', '13800000002', timestamp '1988-07-21', '002', 860, 1200, '1', localtimestamp(0) - interval '150 days', ''),
  ('V30003', '01', '张伟', '1', '13800000003', timestamp '1992-11-02', '001', 35, 0, '1', localtimestamp(0) - interval '40 days', '');

create table t_rm_vip_motherhood_identity (
  card_id varchar(20),
  baby_name varchar(30),
  baby_sex char(1),
  baby_birth timestamp
);

create table t_rm_vip_info_tag (
  card_id varchar(20),
  tag_name varchar(30)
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

create table t_vip_storedacc_set (
  server_no varchar(20),
  acc_rate numeric(8,
  2)
);

create table t_rm_vip_area_group (
  group_no varchar(6),
  group_name varchar(40),
  branch_no varchar(6)
);

create table t_rm_vip_area (
  area_no varchar(6),
  area_name varchar(40)
);

create table t_vip_baby_section_set (
  section_id varchar(6),
  section_name varchar(30),
  begin_month integer,
  end_month integer
);

create table t_rm_vip_subaccount (
  flow_id integer,
  card_id varchar(20),
  amount numeric(16,
  2),
  branch_no varchar(6),
  oper_date timestamp,
  end_date timestamp,
  memo varchar(100)
);
insert into t_rm_vip_subaccount (flow_id, card_id, amount, branch_no, oper_date, end_date, memo) values
  (301, 'V30001', 50, '001', localtimestamp(0) - interval '30 days', localtimestamp(0) + interval '300 days', '充值赠送'),
  (302, 'V30002', 100, '002', localtimestamp(0) - interval '25 days', localtimestamp(0) + interval '300 days', '充值赠送');

create table t_rm_vip_specsav (
  flow_id integer,
  card_id varchar(20),
  amount numeric(16,
  2),
  item_clsno varchar(8),
  branch_no varchar(6),
  oper_date timestamp,
  memo varchar(100)
);
insert into t_rm_vip_specsav (flow_id, card_id, amount, item_clsno, branch_no, oper_date, memo) values
  (401, 'V30002', 200, '0101', '002', localtimestamp(0) - interval '20 days', '奶粉专项储值'),
  (402, 'V30001', 150, '0102', '001', localtimestamp(0) - interval '15 days', '纸尿裤专项储值');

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
  (601, 'V30002', localtimestamp(0) - interval '20 days', '002', '1', 200, 0, 200, '1001', '奶粉专项储值充值'),
  (602, 'V30001', localtimestamp(0) - interval '15 days', '001', '1', 150, 0, 150, '1001', '纸尿裤专项储值充值');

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

create table t_rm_vip_send_item (
  card_type varchar(4),
  item_no varchar(20),
  qty numeric(16,
  4)
);

create table t_vip_init_member_class (
  type_id varchar(4),
  memo varchar(100)
);

create table t_rm_vip_item_useday (
  item_no varchar(20),
  use_days integer
);

create table t_rm_vip_good (
  good_no varchar(20),
  good_name varchar(40),
  acc_num numeric(16,
  2),
  begin_date timestamp,
  end_date timestamp
);

create table t_vip_special_sv_master (
  sheet_no varchar(20),
  sheet_name varchar(60),
  begin_date timestamp,
  end_date timestamp
);

create table t_vip_special_sv_branch (
  sheet_no varchar(20),
  branch_no varchar(6)
);

create table t_vip_special_sv_detail (
  sheet_no varchar(20),
  item_clsno varchar(8),
  rate numeric(8,
  2)
);

create table t_rm_vip_stored_favor (
  server_no varchar(20),
  save_amt numeric(16,
  2),
  fav_amt numeric(16,
  2)
);

create table t_rm_vip_stored_flow (
  server_id varchar(20),
  server_no varchar(20),
  server_name varchar(60),
  consum_amt numeric(16,
  4),
  memo varchar(100),
  consum_count integer,
  branch_no varchar(6),
  stored_flag char(1),
  stop_flag char(1),
  valid_days integer,
  sale_way char(1)
);
insert into t_rm_vip_stored_flow (server_id, server_no, server_name, consum_amt, memo, consum_count, branch_no, stored_flag, stop_flag, valid_days, sale_way) values
  ('01', '001', '婴儿游泳', 60, '', 1, '001', '0', '0', 30, '0'),
  ('01', '002', '婴儿抚触', 80, '', 1, '002', '0', '0', 30, '0');

create table t_rm_vip_stored_saleflow (
  flow_id integer,
  sheet_no varchar(20),
  card_id varchar(20),
  server_no varchar(20),
  consum_num numeric(16,
  4),
  branch_no varchar(6),
  oper_date timestamp
);

create table t_rm_vip_stored_item (
  server_no varchar(20),
  item_no varchar(20),
  qty numeric(16,
  4)
);

create table t_rm_vip_stored_iteminfo (
  server_no varchar(20),
  item_no varchar(20),
  item_name varchar(60),
  price numeric(16,
  4)
);

create table t_rm_vip_stored (
  flow_id integer generated by default as identity,
  sheet_no varchar(20),
  branch_no varchar(6),
  cust_no varchar(20),
  cust_name varchar(30),
  tel_no varchar(20),
  server_no varchar(20),
  server_name varchar(60),
  tot_num numeric(16,
  4),
  tot_money numeric(16,
  4),
  real_money numeric(16,
  4),
  fav_money numeric(16,
  4),
  ret_num numeric(16,
  4),
  oper_oper varchar(10),
  oper_date timestamp,
  memo varchar(100),
  begin_date timestamp,
  volid_date timestamp,
  approve char(1),
  approve_date timestamp,
  baby_name varchar(30),
  baby_sex char(1),
  bay_birth timestamp,
  server_typecode varchar(4),
  sale_man varchar(10),
  stored_flag integer,
  pay_way varchar(4)
);

create table t_rm_vip_stored_rela (
  server_no varchar(20),
  rela_server_no varchar(20)
);

create table t_bd_technician_grade (
  grade_no varchar(6),
  grade_name varchar(30)
);

create table t_bd_technician_info (
  tech_no varchar(10),
  tech_name varchar(30),
  grade_no varchar(6),
  branch_no varchar(6)
);

create table t_rm_vip_appointment (
  flow_id integer,
  card_id varchar(20),
  server_no varchar(20),
  tech_no varchar(10),
  appoint_date timestamp,
  branch_no varchar(6)
);

create table t_rm_vip_package_cls (
  cls_no varchar(6),
  cls_name varchar(30)
);

create table t_rm_vip_packageinfo (
  package_no varchar(20),
  package_name varchar(60),
  cls_no varchar(6),
  price numeric(16,
  4)
);

create table t_rm_vip_package_server (
  package_no varchar(20),
  server_no varchar(20),
  consum_count integer
);

create table t_rm_vip_stored_package (
  sheet_no varchar(20),
  card_id varchar(20),
  package_no varchar(20),
  oper_date timestamp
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
  ('Y3PS0001', '春季奶粉特价(已结束)', localtimestamp(0) - interval '120 days', localtimestamp(0) - interval '60 days', 'PS', '1', '1', '1001', localtimestamp(0) - interval '125 days', '1111111'),
  ('Y3PS0002', '纸尿裤限时特价', localtimestamp(0) - interval '10 days', localtimestamp(0) + interval '20 days', 'PS', '1', '1', '1001', localtimestamp(0) - interval '12 days', '1111111'),
  ('Y3PG0003', '满额赠湿巾', localtimestamp(0) - interval '1 days', localtimestamp(0) + interval '60 days', 'PG', '2', '1', '1001', localtimestamp(0) - interval '2 days', '0000011');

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
  ('Y3PS0001', 1, 'PRICE', '198', '005050024', 198),
  ('Y3PS0001', 2, 'PRICE', '208', '005050025', 208),
  ('Y3PS0002', 1, 'PRICE', '89', '006010001', 89),
  ('Y3PS0002', 2, 'PRICE', '89', '006010002', 89),
  ('Y3PG0003', 1, 'AMOUNT', '300', null, 300),
  ('Y3PG0003', 2, 'GIFT', '1', '020300001', 0);

create table t_rm_plan_branch (
  plan_no varchar(20),
  branch_no varchar(6)
);
insert into t_rm_plan_branch (plan_no, branch_no) values
  ('Y3PS0001', '001'),
  ('Y3PS0002', '001'),
  ('Y3PS0002', '002'),
  ('Y3PG0003', '001'),
  ('Y3PG0003', '002');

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
  (1, 'Y3PS0001', '春季奶粉特价(已结束)', '005050024', localtimestamp(0) - interval '120 days', localtimestamp(0) - interval '60 days', 198, 0, 0),
  (2, 'Y3PS0002', '纸尿裤限时特价', '006010001', localtimestamp(0) - interval '10 days', localtimestamp(0) + interval '20 days', 89, 10, 5),
  (3, 'Y3PS0002', '纸尿裤限时特价', '006010002', localtimestamp(0) - interval '10 days', localtimestamp(0) + interval '20 days', 89, 10, 5),
  (4, 'Y3PG0003', '满额赠湿巾', '020300001', localtimestamp(0) - interval '1 days', localtimestamp(0) + interval '60 days', 0, 1, 1);

create table t_pub_plan_master (
  plan_no varchar(20),
  plan_name varchar(60),
  begin_date timestamp,
  end_date timestamp,
  rule_no varchar(10),
  range_flag char(1),
  approve_flag char(1),
  oper_id varchar(10),
  oper_date timestamp,
  vip_type varchar(30),
  plan_memo varchar(200)
);

create table t_pub_plan_detail (
  plan_no varchar(20),
  row_id integer,
  rule_para varchar(20),
  rule_val varchar(60),
  item_no varchar(20),
  price numeric(16,
  4)
);

create table t_pub_plan_detail_b (
  flow_id integer,
  plan_no varchar(20),
  item_no varchar(20),
  limit_qty numeric(16,
  4),
  price numeric(16,
  4)
);

create table t_pub_plan_branch (
  plan_no varchar(20),
  branch_no varchar(6)
);

create table t_pub_plan_flow (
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

create table t_pub_plan_sendext (
  flow_id integer,
  plan_no varchar(20),
  item_no varchar(20),
  ext_type char(1)
);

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
  ('001', '005050024', 20, 168, 3360, 168, localtimestamp(0) - interval '5 days'),
  ('001', '006010001', 50, 65, 3250, 65, localtimestamp(0) - interval '5 days'),
  ('002', '005050024', 12, 168, 2016, 170, localtimestamp(0) - interval '5 days'),
  ('002', '020300001', 100, 8.5, 850, 8.5, localtimestamp(0) - interval '5 days');

create table t_im_barcode_stock (
  branch_no varchar(6),
  item_no varchar(20),
  item_subcode varchar(20),
  stock_qty numeric(16,
  4),
  cost_price numeric(16,
  4)
);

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
  (1, '0010100001', 1, '005050024', 228, 1, 228, 'A', '0101', 'V30001', '001', localtimestamp(0) - interval '5 days'),
  (2, '0010100001', 2, '020300001', 15, 2, 30, 'A', '0101', 'V30001', '001', localtimestamp(0) - interval '5 days'),
  (3, '0020100001', 1, '006010001', 99, 2, 198, 'A', '0201', 'V30002', '002', localtimestamp(0) - interval '5 days'),
  (4, '0020100001', 2, '005050025', 238, 1, 238, 'A', '0201', 'V30002', '002', localtimestamp(0) - interval '5 days');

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
  (1, '0010100001', 1, 'RMB', 0, 208, 258, null, '0101', '001', localtimestamp(0) - interval '5 days'),
  (2, '0010100001', 2, 'SAC', 301, 50, 258, 'V30001', '0101', '001', localtimestamp(0) - interval '5 days'),
  (3, '0020100001', 1, 'SAV', 401, 150, 436, 'V30002', '0201', '002', localtimestamp(0) - interval '5 days'),
  (4, '0020100001', 2, 'RMB', 0, 286, 436, null, '0201', '002', localtimestamp(0) - interval '5 days');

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
  (701, 'V30001', localtimestamp(0) - interval '90 days', '001', '1', 80, 80, '0101', '消费积分'),
  (702, 'V30002', localtimestamp(0) - interval '90 days', '002', '1', 500, 500, '0201', '消费积分'),
  (703, 'V30001', localtimestamp(0) - interval '5 days', '001', '1', 40, 258, '0101', '消费积分'),
  (704, 'V30002', localtimestamp(0) - interval '5 days', '002', '1', 360, 436, '0201', '消费积分');

create table t_rm_vip_savelist2 (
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
insert into t_rm_vip_savelist2 (flow_id, card_id, ope_date, branch_no, oper_type, consum_amt, give_amt, residual_amt, oper_id, memo) values
  (501, 'V30001', localtimestamp(0) - interval '90 days', '001', '1', 500, 50, 550, '0101', '储值充值'),
  (502, 'V30002', localtimestamp(0) - interval '90 days', '002', '1', 1000, 100, 1100, '0201', '储值充值'),
  (503, 'V30001', localtimestamp(0) - interval '5 days', '001', '2', -250, 0, 300, '0101', '储值消费'),
  (504, 'V30002', localtimestamp(0) - interval '5 days', '002', '1', 100, 0, 1200, '0201', '储值充值');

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
  ('PI001000001', 'PI', '001', '001', 'S001', 5040, '1', '1001', localtimestamp(0) - interval '5 days', '东城店到货'),
  ('PI002000001', 'PI', '002', '002', 'S001', 2866, '1', '1001', localtimestamp(0) - interval '5 days', '西城店到货'),
  ('PO000000001', 'PO', '000', '001', 'S002', 8190, '1', '1001', localtimestamp(0) - interval '90 days', '季度采购订单');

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
  (1, 'PI001000001', '005050024', 20, 168, 3360, ''),
  (2, 'PI001000001', '005050025', 10, 168, 1680, ''),
  (3, 'PI002000001', '005050024', 12, 168, 2016, ''),
  (4, 'PI002000001', '020300001', 100, 8.5, 850, ''),
  (5, 'PO000000001', '006010001', 50, 65, 3250, ''),
  (6, 'PO000000001', '006010002', 76, 65, 4940, '');
